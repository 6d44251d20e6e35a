using UnityEngine;

public class AudioBehavior : MonoBehaviour {
	public MyAudioType audioType;

    public enum MyAudioType {
        Music,
        Sound
    }

	protected AudioSource[] sources;
	protected float[] defaultVolumes;
	
	void Awake() {
		// The enum has only these two members, so this fails only for a value outside them.
		if (audioType != MyAudioType.Music && audioType != MyAudioType.Sound) {
            throw new System.Exception("Audio type needs to be set on this " + tag);
		}
		
		sources = GetComponents<AudioSource>();
		VerificationHelpers.CheckArray(sources, "No audio sources for this AudioBehavior to manage.");
		// Each source's volume as set on the component is kept as a base. The applied volume is
		// base times the global option, so repeated SetVolume calls never compound.
		defaultVolumes = new float[sources.Length];
		for (int i = 0; i < sources.Length; i++) {
			defaultVolumes[i] = sources[i].volume;
		}
		
		SetVolume();
	}
	
	void Start() {
		SetVolume();
	}
	
	void Update () {
		// Reapplied every frame, so option changes show at once. Any volume written straight to a
		// source is overwritten; use UpdateSourceVolume instead.
		SetVolume();
	}
	
	private void SetVolume() {
		for (int i = 0; i < sources.Length; i++) {
			if (audioType == MyAudioType.Music) {
				sources[i].volume = defaultVolumes[i] * GlobalOptions.singleton.musicVolume;
			} else if (audioType == MyAudioType.Sound) {
				sources[i].volume = defaultVolumes[i] * GlobalOptions.singleton.soundFxVolume;
			}
		}
	}
	
	/// <summary>
	/// Whether this source is managed by this script.
	/// </summary>
	/// <param name="source">Source to manage.</param>
	/// <returns>Whether this source is managed by this script.</returns>
	public bool ContainsSource(AudioSource source) {
		for (int i = 0; i < sources.Length; i++) {
			if (sources[i] == source) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Sets a managed source to use a new volume. Can also act as ContainsSource(source).
	/// </summary>
	/// <param name="source">Source to adjust volume of, if managed.</param>
	/// <param name="newVolume">Volume to adjust to, if managed.</param>
	/// <returns>Whether the source is managed and the volume updated.</returns>
	public bool UpdateSourceVolume(AudioSource source, float newVolume) {
		for (int i = 0; i < sources.Length; i++) {
			if (sources[i] == source) {
                // Stores a new base, not a final volume: 0.8 with musicVolume 0.5 plays at 0.4
                // after the next Update.
                defaultVolumes[i] = newVolume;
				return true;
			}
		}
		return false;
	}
}
