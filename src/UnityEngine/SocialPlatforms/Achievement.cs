namespace UnityEngine.SocialPlatforms {
    /// <summary>
    /// GPGAC achievement type.
    /// </summary>
    internal enum GPGACType
        : int {
        /// <summary>
        /// Standard achivements get unlocked when you have completed them. They can't give
        /// partial progress. Don't call Increment on a standard achievement.
        /// </summary>
        Type_Standard = 0,

        /// <summary>
        /// Incremental achievements can give partial progress. Always call Increment on
        /// incremental achievements, instead of directly calling Unlock (you can get away
        /// with calling Unlock, but you'll end with a lower score for the player than if you
        /// had called Increment repeatedly).
        /// </summary>
        Type_Incremental = 1
    };

    /// <summary>
    /// GPGAC achievement state.
    /// </summary>
    internal enum GPGACState
        : int {
        /// <summary>
        /// Achievement unlocked.
        /// </summary>
        State_Unlocked = 0,

        /// <summary>
        /// Achievement revealed to the player.
        /// </summary>
        State_Revealed = 1,

        /// <summary>
        /// Achievement hidden from the player.
        /// </summary>
        State_Hidden = 2
    };
}
