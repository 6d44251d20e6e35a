/*
 * Switches between the normal music sources and one boss track. Activation stops every normal
 * source and plays the next boss track in rotation. Deactivation stops that same track and
 * restarts the normal sources.
 */
using UnityEngine;

public class BossMusicManager : MonoBehaviour {
    public AudioSource[] normalGameMusic;
    public AudioSource[] bossMusic;

    public bool bossMode
    {
        get;
        private set;
    }

    /// <summary>
    /// These are static, so the random starting track is picked only once and the rotation carries
    /// on across instances and scene loads.
    /// </summary>
    private static bool bossMusicRandomized = false;
    private int currentBossMusic;
    private static int nextBossMusic;

	// Use this for initialization
	void Awake () {
        VerificationHelpers.CheckArray(normalGameMusic, "Need normal game music.");
        VerificationHelpers.CheckArray(bossMusic, "Need boss music.");

        if (!bossMusicRandomized)
        {
            nextBossMusic = Random.Range(0, bossMusic.Length);
            bossMusicRandomized = true;
        }
	}

    public void ActivateBossMusic()
    {
        for (int i = 0; i < normalGameMusic.Length; i++)
        {
            normalGameMusic[i].Stop();
        }
        bossMusic[nextBossMusic].Play();
        currentBossMusic = nextBossMusic;
        // The rotation wraps around: with 3 tracks, index 2 is followed by 0.
        nextBossMusic = (nextBossMusic + 1) % bossMusic.Length;
        bossMode = true;
    }

    public void DeactivateBossMusic()
    {
        bossMusic[currentBossMusic].Stop();
        for (int i = 0; i < normalGameMusic.Length; i++)
        {
            normalGameMusic[i].Play();
        }
        bossMode = false;
    }
}
