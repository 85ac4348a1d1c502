/*
 * Applies the opponent team texture saved in PlayerPrefs, using the stored string as a Resources
 * path.
 */
using UnityEngine;

public class FootballerTextureLoader : MonoBehaviour {

    // Use this for initialization
    void Start() {
        var renderer = GetComponent<Renderer>();

        string s = PlayerPrefs.GetString(Model.plPref_OpponentTeam);
        print(PlayerPrefs.GetString(Model.plPref_OpponentTeam));

        // Reading material gives this renderer its own copy; a missing resource yields null and
        // leaves no texture.
        renderer.material.mainTexture = Resources.Load(s) as Texture;

    }


}
