using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program as example/ does: its levels, its own PlayerPrefs file, the main menu.
public abstract class Harness : IDisposable
{
	/// <summary>
	/// A fresh file per test, so scores and options never carry from one test to another.
	/// </summary>
	readonly string prefs = Path.Combine(Path.GetTempPath(), "shoot-things-" + Guid.NewGuid());

	protected Harness()
	{
		// Set before Restart so every PlayerPrefs access in this test uses that file.
		Environment.SetEnvironmentVariable("SHOOT_THINGS_PREFS", prefs);
		Restart();
	}

	// No script may have failed on the way.
	public void Dispose()
	{
		// Deleted before the check, so the file goes even when a script error fails the test.
		File.Delete(prefs);
		Assert.Empty(Engine.errors);
	}

	protected static void Restart()
	{
		Engine.Reset();
		// A fixed seed gives the same waves and drops on every run.
		UnityEngine.Random.seed = 7;
		Scenes.Register();
		Application.LoadLevel(Levels.mainMenu);
		// A level loads only at the start of a frame, so one is run before the menu is there.
		Engine.Frame();
	}

	protected static string Screen { get { return string.Join("\n", Engine.screen); } }

	protected static void Click(params string[] texts)
	{
		foreach (string text in texts) Assert.True(Engine.Click(text), "no " + text + " on screen:\n" + Screen);
	}

	protected static void Press(KeyCode key)
	{
		Engine.Press(key);
		Engine.Frame();
	}

	protected static GameState NewGame(string difficulty = "Normal")
	{
		Click("New Game", difficulty);
		return GameState.GetInstance();
	}

	protected static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

	protected static GameObject Ship { get { return GameObject.FindGameObjectWithTag("Player"); } }

	protected static GameObject Spawn(GameObject prefab, float x, float y)
	{
		return (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
	}

	// An enemy of the game's prefabs (Fighter, Zigzagger, Gunner, Spreader) placed alone, dropping nothing unless asked.
	protected static GameObject Enemy(int kind, float x, float y, float dropChance = 0)
	{
		// Taken before spawning, so the new enemy is not destroyed with the others.
		GameObject[] others = Tagged("Enemy");
		GameObject enemy = Spawn(GameState.GetInstance().enemyPrefabs[kind], x, y);
		enemy.GetComponent<PowerupDropBehavior>().dropChance = dropChance;
		foreach (GameObject other in others) UnityEngine.Object.Destroy(other);
		Engine.Frame();
		return enemy;
	}

	// Kills every enemy without points, as GameState's game-over sweep does, so the next wave comes.
	protected static void ClearWave()
	{
		foreach (GameObject enemy in Tagged("Enemy")) enemy.SendMessage("Die", false);
		Engine.Frame();
	}

	// A powerup of the kind the enemies drop, caught by the ship.
	protected static void Catch<T>() where T : BasePowerup
	{
		GameObject[] powerups = GameState.GetInstance().enemyPrefabs[0].GetComponent<PowerupDropBehavior>().powerupPrefabs;
		Spawn(powerups.First(p => p.GetComponent<T>() != null), Ship.transform.position.x, Ship.transform.position.y);
		Engine.Frame();
	}
}
