/*
 * Holds one volume for the effect sources and another for the music sources, and other code
 * reaches it through a static instance. Start loads saved values from PlayerPrefs, with 0.5 when
 * none is saved, and applies them. The change handlers save the value and then apply it. The
 * on/off toggle only applies 0 or 0.5 and saves nothing.
 */
using UnityEngine;

public class SoundsController : MonoBehaviour {

	    public static SoundsController instance;

    public AudioSource goal, miss, kick, firekick, shtanga;
    public AudioSource click;
    public AudioSource mainBg, menuMusicBg;
    protected AudioSource music;

    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start () {
        // Assigned here instead of in Awake, so music volume changes made before Start skip this
        // source.
        music = gameObject.GetComponent<AudioSource>();

        float soundVolume = PlayerPrefs.GetFloat("SoundVolume", 0.5f);
        float musicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.5f);
        SetSoundsVolume(soundVolume);
        SetMusicVolume(musicVolume);
	}

    public void OnMusicOnOff(bool isOff) {
        SetMusicVolume(isOff==true?0:0.5f);
    }

	// Update is called once per frame
	void Update () {
	}

    public void StopMain()
    {
        mainBg.Stop();
    }

    public void SoundVolumeChange(float v)
    {
        PlayerPrefs.SetFloat("SoundVolume", v);
        SetSoundsVolume(v);
        // The guard lets repeated slider events keep a single click playing instead of restarting
        // it.
        if (!click.isPlaying)
        {
            click.Play();
        }
    }

    public void MusicVolumeChange(float v)
    {
        PlayerPrefs.SetFloat("MusicVolume", v);
        SetMusicVolume(v);
    }

    public void SetSoundsVolume(float v)
    {
        if (goal != null) goal.volume = v;
        if (miss != null) miss.volume = v;
        if (kick != null) kick.volume = v;
        if (firekick != null) firekick.volume = v;
        if (shtanga != null) shtanga.volume = v;
        if (click != null) click.volume = v;
    }

    public void SetMusicVolume(float v)
    {
        if (mainBg != null) mainBg.volume = v;
        if (menuMusicBg != null) menuMusicBg.volume = v;
        if (music != null) music.volume = v;
    }
}
