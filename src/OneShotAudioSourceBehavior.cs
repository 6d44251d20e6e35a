/*
 * Keeps its object across scene loads and destroys it once its audio has started and then stopped
 * playing.
 */
using UnityEngine;

public class OneShotAudioSourceBehavior : MonoBehaviour
{
	bool startedPlaying;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		if (audio.isPlaying)
		{
			if (!startedPlaying)
			{
				startedPlaying = true;
			}
		}
		else if (startedPlaying)
		{
			Destroy(gameObject);
		}
	}
}
