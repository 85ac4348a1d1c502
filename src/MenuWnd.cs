using UnityEngine;



public enum MenuWnd {
	None,
	Main,
	Championship,
	Arcade,
	PrepareToMatch,
	TeamSelection,
	OpponentSelection,
	CountryStats,
	Settings
}
