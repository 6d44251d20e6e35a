/*
 * Tests how waves progress. Clearing a wave advances GetWavesCompleted. Normal waves grow by one
 * enemy each time and are spread out above y = 3, while every fifth wave spawns the three boss
 * parts and makes BossMusicManager play a boss track. Other tests drive WaveSpawner directly with
 * custom boss prefabs, remove the music controller's tag on level load, and move playback time to
 * make the normal tracks swap.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WaveTests : Harness
{
	[Fact]
	public void ClearedWavesBringLargerOnesAndABossEveryFifthWithItsMusic()
	{
		GameState state = NewGame();
		BossMusicManager music = GameObject.FindGameObjectWithTag("MusicController").GetComponent<BossMusicManager>();
		int lastBossTrack = -1;
		for (int wave = 1; wave <= 11; wave++)
		{
			GameObject[] enemies = Tagged("Enemy");
			Assert.Equal(wave - 1, state.GetWavesCompleted());
			Assert.Equal(wave % 5 == 0, music.bossMode);
			// Boss mode and a silent first normal track must always go together.
			Assert.Equal(music.bossMode, !music.normalGameMusic[0].isPlaying);
			if (wave % 5 == 0)
			{
				Assert.Equal(new[] { "Mothership", "Left Wing", "Right Wing" }, enemies.Select(e => e.name));
				int track = System.Array.FindIndex(music.bossMusic, s => s.isPlaying);
				// Two boss waves in a row must not play the same boss track.
				Assert.NotEqual(lastBossTrack, track);
				lastBossTrack = track;
			}
			else
			{
				Assert.Equal(2 + wave, enemies.Length);
				// Every enemy has its own y, so no two spawn on one row.
				Assert.Equal(enemies.Length, enemies.Select(e => e.transform.position.y).Distinct().Count());
				Assert.All(enemies, e => Assert.True(e.transform.position.y > 3 && System.Math.Abs(e.transform.position.x) <= 2.5f));
			}
			HealthBehavior health = enemies[0].GetComponent<HealthBehavior>();
			// After wave 10, enemies start with 1.25 times their initial health, for example 40
			// becomes 50.
			Assert.Equal((int)(health.initialHealth * (wave > 10 ? 1.25f : 1)), health.currentHealth);
			ClearWave();
		}
	}

	// A game level without a music controller: a survivor of the load takes its tag before the game starts.
	class NoMusic : MonoBehaviour
	{
		void OnLevelWasLoaded(int level)
		{
			// This runs after the game level loads, so the game starts with no object tagged
			// MusicController.
			GameObject.FindGameObjectWithTag("MusicController").tag = "Untagged";
		}
	}

	[Fact]
	public void WavesAndBossesGoOnWithoutAMusicController()
	{
		// DontDestroyOnLoad keeps this object alive through NewGame's level load, so its handler
		// can fire.
		Object.DontDestroyOnLoad(new GameObject("No Music").AddComponent<NoMusic>());
		GameState state = NewGame();
		for (int wave = 1; wave <= 5; wave++) ClearWave();
		Assert.Equal(5, state.GetWavesCompleted());
		// Five cleared waves, including one boss wave, must log no errors even without a
		// controller.
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void BossesComeInTurnWhenThereAreAny()
	{
		NewGame();
		GameObject[] bosses = { Engine.Prefab("Boss A"), Engine.Prefab("Boss B") };
		foreach (GameObject boss in bosses) boss.tag = "Boss";
		WaveSpawner spawner = ScriptableObject.CreateInstance<WaveSpawner>();
		spawner.Initialize(GameState.GetInstance().enemyPrefabs, bosses);
		foreach (int wave in new[] { 5, 10, 15 }) spawner.SpawnWave(wave);
		// Waves 5, 10 and 15 cycle through the two bosses in order and wrap back to the first.
		Assert.Equal(new[] { "Boss A", "Boss B", "Boss A" }, Tagged("Boss").Select(b => b.name));

		int enemies = Tagged("Enemy").Length;
		// With no bosses, wave 5 becomes an ordinary wave of 2 + 5 = 7 enemies.
		spawner.Initialize(GameState.GetInstance().enemyPrefabs, new GameObject[0]);
		spawner.SpawnWave(5);
		Assert.False(spawner.isBossWave);
		Assert.Equal(enemies + 7, Tagged("Enemy").Length);
	}

	[Fact]
	public void TheNormalMusicSwitchesTracksAfterItsLoops()
	{
		NewGame();
		AudioSource[] tracks = GameObject.FindGameObjectWithTag("MusicController").GetComponent<BossMusicManager>().normalGameMusic;
		for (int loop = 0; loop < 2; loop++)
		{
			Assert.Equal(new[] { false, true }, tracks.Select(t => t.mute));
			// Setting both tracks to just before the clip end and then running 0.1 seconds makes
			// them wrap once; after two loops the muted track swaps.
			tracks[0].time = tracks[1].time = tracks[0].clip.length - 0.01f;
			Engine.Run(0.1f);
		}
		Assert.Equal(new[] { true, false }, tracks.Select(t => t.mute));
	}
}
