/*
 * Keeps music and sound-effect volumes and their on/off flags in a lazily created shared
 * ScriptableObject. It loads them from PlayerPrefs when created and saves them back when destroyed
 * or when the application quits. Muting stores the current volume in a pre-mute field and sets the
 * volume to zero, and unmuting restores it.
 */
using UnityEngine;

public class GlobalOptions : ScriptableObject
{
	public const float maxMusicVolume = 1f;
	public const float maxSoundFxVolume = 1f;

	public float musicVolume = maxMusicVolume;
	public float soundFxVolume = maxSoundFxVolume;
	
	public float preMuteMusicVolume = maxMusicVolume;
	public float preMuteSoundVolume = maxSoundFxVolume;
	
	public bool enableMusic = true;
	public bool enableSound = true;

	/// <summary>
	/// These keys must match between LoadFromPreferences and SaveToPreferences, or saved values are
	/// read back as defaults.
	/// </summary>
	private string keyMusicVolume = "musicVolume";
	private string keySoundFxVolume = "soundFxVolume";
	private string keyPreMuteMusicVolume = "preMuteMusicVolume";
	private string keyPreMuteSoundVolume = "preMuteSoundVolume";
	private string keyEnableMusic = "enableMusic";
	private string keyEnableSound = "enableSound";
	
	private void Awake()
	{
		DontDestroyOnLoad(this);
		LoadFromPreferences();
	}
	
	private static GlobalOptions _instance = null;
	
	public static GlobalOptions singleton
	{
		get
		{
			if (_instance == null)
			{
				// Creating the instance runs Awake, which loads saved preferences, so the first
				// access already sees stored values.
				_instance = ScriptableObject.CreateInstance<GlobalOptions>();
			}
			
			return _instance;
		}
	}
	
	private void LoadFromPreferences()
	{
		musicVolume = PlayerPrefs.GetFloat(keyMusicVolume, maxMusicVolume);
		soundFxVolume = PlayerPrefs.GetFloat(keySoundFxVolume, maxSoundFxVolume);
		preMuteMusicVolume = PlayerPrefs.GetFloat(keyPreMuteMusicVolume, maxMusicVolume);
		preMuteSoundVolume = PlayerPrefs.GetFloat(keyPreMuteSoundVolume, maxSoundFxVolume);
		// Booleans are stored as ints, with 1 for true, and a missing key reads as enabled.
		enableMusic = PlayerPrefs.GetInt(keyEnableMusic, 1) == 1;
		enableSound = PlayerPrefs.GetInt(keyEnableSound, 1) == 1;
	}
	
	public void SaveToPreferences()
	{
		PlayerPrefs.SetFloat(keyMusicVolume, musicVolume);
		PlayerPrefs.SetFloat(keySoundFxVolume, soundFxVolume);
		PlayerPrefs.SetFloat(keyPreMuteMusicVolume, preMuteMusicVolume);
		PlayerPrefs.SetFloat(keyPreMuteSoundVolume, preMuteSoundVolume);
		PlayerPrefs.SetInt(keyEnableMusic, enableMusic ? 1 : 0);
		PlayerPrefs.SetInt(keyEnableSound, enableSound ? 1 : 0);
		PlayerPrefs.Save();
	}
	
	private static void SaveBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
	
	private static bool LoadBool(string key)
	{
		// With no default given, a missing key reads as 0, which means false.
		return PlayerPrefs.GetInt(key) == 1;
	}
	
	private static bool LoadBool(string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}
	
	public void ToggleEnableMusic()
	{
		// Example: muting a volume of 0.7 gives volume 0 and pre-mute 0.7, and toggling back gives
		// volume 0.7 and pre-mute 0.
		if(enableMusic)
		{
			preMuteMusicVolume = musicVolume;
			musicVolume = 0;
		}
		else
		{
			musicVolume = preMuteMusicVolume;
			preMuteMusicVolume = 0;
		}
		enableMusic = !enableMusic;
	}
	
	public void ToggleEnableSound()
	{
		if (enableSound)
		{
			preMuteSoundVolume = soundFxVolume;
			soundFxVolume = 0;
		}
		else
		{
			soundFxVolume = preMuteSoundVolume;
			preMuteSoundVolume = 0;
		}
		enableSound = !enableSound;
	}
	
	private void OnDestroy()
	{
		SaveToPreferences();
	}
	
	private void OnApplicationQuit()
	{
		SaveToPreferences();
	}
}
