using UnityEngine;

/// <summary>
/// Singleton for the button click and the background music, each on unless its pref is 0.
/// </summary>
public class SoundController : MonoBehaviour
{
	public static SoundController instance;
	public AudioSource buttonClickSource;
	public AudioSource backgroundMusicSource;

	void Awake()
	{
		// One instance lives across scenes; a duplicate is destroyed.
		if (instance != null && instance != this) Destroy(gameObject);
		else { instance = this; DontDestroyOnLoad(gameObject); }
	}

	public void ButtonClickAudio()
	{
		if (PlayerPrefs.GetInt(Utility.Sound, 1) == 1)
		{
			buttonClickSource.Play();
		}
	}

	public void BackgroundMusicPlay()
	{
		if (PlayerPrefs.GetInt(Utility.Music, 1) == 1 && !backgroundMusicSource.isPlaying)
		{
			backgroundMusicSource.Play();
		}
	}
}
