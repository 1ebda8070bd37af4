/*
 * Plays sound effects and crossfades music for the whole game, as a single instance that survives
 * scene loads. Sound on/off is stored through ExtendedPlayerPrefs under "music_on". Music
 * alternates between two AudioSources, whose current/other roles swap on each crossfade.
 * MusicManagerHelper lets code call clip.PlayMusic() and the like, so instance must be set by
 * Awake first.
 */
using UnityEngine;
using DG.Tweening;
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using UnityEngine.UI;

public class MusicManager : MonoBehaviour
{
	private const string MUSIC_SETTING_KEY = "music_on";

	public AudioSource soundEffect,                 //Drag your Sound Effect AudioSource here
		backgroundMusic,              //Drag your Background Music AudioSource here
        backgroundMusic2;
    public AudioClip 
		classicMusic,
		timedMusic,
		menuMusic, 
		orbBump, 
		orbsAdded, 
		newAchievement,
		buttonClick, 
		newBestScore,
		blastOrbs,
		powerupActivated,
		refillLives,
		emptyJump;
    private AudioSource currentSource,
                    otherSource,
                    tempSource;
    private bool soundOn;

	public static MusicManager instance = null;

	void Awake()
	{
		// Any later copy destroys itself, so instance keeps the first.
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start() {
		// Runs after Awake, so instance is set; sources are assigned before PlayMusic, which reads
		// currentSource.clip.
		GetState ();
        currentSource = backgroundMusic;
        otherSource = backgroundMusic2;
		menuMusic.PlayMusic ();
    }

    private void SwitchSoruce()
    {
        tempSource = currentSource;
        currentSource = otherSource;
        otherSource = tempSource;
    }

	/// <summary>
	/// Silent when sound is off; PlayOneShot lets effects overlap on one source.
	/// </summary>
	public void PlaySound(AudioClip clip)
	{
        if (soundOn)
        {
            soundEffect.PlayOneShot(clip);
        }
	}

	public void PlayMusic(AudioClip clip) 
	{
        // Crossfades into the idle source and swaps the roles at once; the old track stops once it
        // has faded out. With sound off it only stores the clip, so ToggleSound can play it later.
        if (currentSource.clip != clip)
        {
            if (soundOn)
            {
                // The idle source may still be fading out from an earlier call, whose end would stop
                // the new track.
                otherSource.DOKill();
                otherSource.clip = clip;
                otherSource.Play();
                otherSource.volume = 0;
                otherSource.DOFade(1f, .8f).SetUpdate(true);
                AudioSource fadingSource = currentSource;
                currentSource.DOFade(0f, 1f).SetUpdate(true).OnComplete(() => {
                    fadingSource.Stop();
                });
                SwitchSoruce();
            }
            else
            {
                currentSource.clip = clip;
            }
        }
	}

	/// <summary>
	/// Fades only the current track, over 0.5 s.
	/// </summary>
	public void FadeMusic(float value)
	{
		if (soundOn) {
			currentSource.DOFade (value, .5f);
		}
	}

	/// <summary>
	/// Unlike PlaySound, it sets the shared source's clip before scheduling it.
	/// </summary>
	public void PlaySoundDelayed(AudioClip clip, float delay)
	{
        if (soundOn)
        {
            soundEffect.clip = clip;
            soundEffect.PlayDelayed(delay);
        }
	}

	/// <summary>
	/// Turning sound on plays currentSource, which may hold a clip stored while off. Turning it off
	/// pauses both sources, so a crossfade in progress is paused too.
	/// </summary>
	public static bool ToggleSound()
	{
		instance.soundOn = !instance.soundOn;
        if (instance.soundOn) {
            instance.currentSource.Play();
        }
        else
        {
            instance.currentSource.Pause();
            instance.otherSource.Pause();
        }
		ExtendedPlayerPrefs.SetBool (MUSIC_SETTING_KEY, instance.soundOn);
		return instance.soundOn;
	}

	public static bool GetState()
	{
        if (instance != null)
        {
            // Defaults to on when the key was never saved; without an instance, it warns and
            // returns false.
            instance.soundOn = ExtendedPlayerPrefs.GetBool(MUSIC_SETTING_KEY, true);
            return instance.soundOn;
        }
        else
        {
            Debug.LogWarning("MusicManager.GetState() Called before Awake()");
        }
		return false;
	}
}
/// <summary>
/// Extension wrappers, so each call needs MusicManager.instance already set.
/// </summary>
public static class MusicManagerHelper
{
	public static void PlayMusic(this AudioClip clip)
	{
		MusicManager.instance.PlayMusic (clip);
	}

	public static void PlaySound(this AudioClip clip)
	{
		MusicManager.instance.PlaySound (clip);
	}

	public static void PlayDelayed (this AudioClip clip, float delay)
	{
		MusicManager.instance.PlaySoundDelayed (clip, delay);
	}
}
