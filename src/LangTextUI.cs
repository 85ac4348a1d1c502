/*
 * Sets a UI Text to the string for the device language, falling back to the first entry.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public class LangTextUIPrefs
{
    public SystemLanguage lang;
    public string text;
}

public class LangTextUI : MonoBehaviour {
    private Text nameTF;
    public LangTextUIPrefs[] langs;    
    private int langIndex;

    void Awake() {
        nameTF = GetComponent<Text>();
    }
    // Use this for initialization
    void Start () {
        // An empty first entry leaves the Text as it was authored; otherwise later matches
        // overwrite earlier ones, so the last match wins.
        if (langs[0].text == string.Empty) return;
        nameTF.text = langs[0].text;
        foreach (LangTextUIPrefs l in langs)
        {
            if (Application.systemLanguage == l.lang)
            {
                nameTF.text = l.text;
            }
        }
	}
}
