/*
 * Picks the sprite for the device language from a list set in the Inspector, falling back to the
 * first entry.
 */
using UnityEngine;

[System.Serializable]
public class LangPrefs
{
    public SystemLanguage lang;
    public Sprite sprite;
}

public class LangSprite2d : MonoBehaviour {
    public LangPrefs[] langs;
	// Use this for initialization
	void Start () {
        // Needs at least one entry; when several match the language, the last one wins.
        GetComponent<SpriteRenderer>().sprite = langs[0].sprite;
        foreach (LangPrefs l in langs)
        {
            if (Application.systemLanguage == l.lang)
            {
                GetComponent<SpriteRenderer>().sprite = l.sprite;
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
