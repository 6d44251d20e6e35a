/*
 * Alternates between the audio sources on one object. The first unmuted source is watched, and a
 * drop in its playback time counts as a completed loop. After loopsUntilSwitch loops, every
 * source's mute flag flips, so with two sources, one of them muted, the other becomes audible.
 */
using UnityEngine;

public class MusicAlternator : MonoBehaviour {

	AudioSource[] sources;
	bool[] initialMuteStates;
	int loopCount = 0;
	public int loopsUntilSwitch = 2;
	/// <summary>
	/// -1 is below any playback time, so the first reading after a reset never counts as a loop.
	/// </summary>
	float previousTime = -1;

	// Use this for initialization
	void Start () 
	{
		sources = GetComponents<AudioSource>();
		VerificationHelpers.CheckArray(sources, "No sources for MusicAlternator.");

		initialMuteStates = new bool[sources.Length];
		for(int i = 0; i < initialMuteStates.Length; ++i)
		{
			initialMuteStates[i] = sources[i].mute;
		}

		Reset(false);
	}
	
	void Reset(bool resetMuteState)
	{
		loopCount = 0;
		previousTime = -1;
		if(resetMuteState)
		{
			for(int i = 0; i < initialMuteStates.Length; ++i)
			{
				sources[i].mute = initialMuteStates[i];
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		for(int i = 0; i < sources.Length; ++i)
		{
			if(!sources[i].mute)
			{
				if(!sources[i].isPlaying)
				{
					// If the watched source has stopped, loop counting restarts and the mute flags
					// return to the values recorded in Start.
					Reset(true);
				}
				else
				{
					if(sources[i].time < previousTime)
					{
						LoopCompleted();
					}
					previousTime = sources[i].time;			
					break;
				}
			}
		}
	}

	void FixedUpdate ()
	{
		for(int i = 0; i < sources.Length; ++i)
		{
			if(!sources[i].mute)
			{
				if(sources[i].time < previousTime)
				{
					LoopCompleted();
				}
				previousTime = sources[i].time;			
				break;	
			}
		}
	}

	void LoopCompleted()
	{
		++loopCount;
		// With loopsUntilSwitch 2 the second wrap switches; a value of 1 or less switches on every
		// wrap.
		if(loopCount >= loopsUntilSwitch)
		{
			loopCount = 0;
			// Zero, so the newly audible source's first reading is not taken as a wrap.
			previousTime = 0;
			for(int i = 0; i < sources.Length; ++i)
			{
				sources[i].mute = !sources[i].mute;
			}
		}
	}
}
