using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds score, lives, score multiplier, wave number and live enemies. It survives scene loads so
/// the game-over screen can read the final score.
/// </summary>
public class GameState : MonoBehaviour
{
	public int playerLivesCount { get; private set; }
	public int playerStartingLivesCount;
	public int playerLivesCountMax = 9;

	public GameObject[] enemyPrefabs;
	public GameObject[] enemyBosses;

	private List<GameObject> allEnemies = new List<GameObject>();
	
	private static GameState singleton;

	public long score;
	public float scoreMultiplier { get; private set; }
	private int currentWaveId;
	private WaveSpawner waveSpawner;
	private float lastScoreTime;
	private BossMusicManager bossMusicManager;
	
	private bool waitingForExplosions;
	private bool gameOver;
	public static bool destroyed { get; private set; }
	public bool IsGameOver
	{
		get
		{
			return gameOver;
		}
	}

	//ensure the game controller is retained without the double static variable issue. I've noticed that the singleton becomes null during perceived 
	//between-scenes times.
	static GameObject gameController = null;

	//the static variable works better than caching the singleton so I'll maintain
	//a static controller as well
	//the static part is because you can't cache the reference here
	//and I'd rather not make a different GameState class for each level
	public static GameState GetInstance()
	{
		// Once OnDestroy or OnApplicationQuit has set destroyed, no new lookup is made. Callers
		// get null instead of a controller found during teardown.
		if(singleton == null && (destroyed == false))
		{
			try
			{
				GameObject gameController = GetGameController();
				if(gameController != null)
				{
					singleton = gameController.GetComponent<GameState>();
				}
			}
			catch
			{
				singleton = null;
			}
		}
		return singleton;
	}

	public static GameObject GetGameController()
	{
		if(gameController == null && (destroyed == false))
		{
			gameController = GameObject.FindGameObjectWithTag("GameController");
		}
		return gameController;
	}

	public static float PowerupDropModifier()
	{
		GameState state = GetInstance();
		if(state == null)
		{
			return 1;
		}
		// Drops grow slowly with the multiplier. A multiplier of 26 gives 1 + 25/50 = 1.5, and
		// from 51 upward the result is capped at 2.
		return Mathf.Min(1 + (state.scoreMultiplier - 1) / 50, 2);
	}


	public static void BackToMainMenu()
	{
		// Destroying the object runs OnDestroy, which clears the static references so the next
		// game finds a fresh controller.
		if(singleton != null)
		{
			if(singleton.gameObject != null)
			{
				Destroy(singleton.gameObject);
			}
			else
			{
				Destroy(singleton);
			}
		}
		Application.LoadLevel(Levels.mainMenu);
	}
	
	private void Awake()
	{
		//this instance can be destroyed in other part of the code using the singleton.
		//in which case, it needs to be re-inited so reset the singleton reference if so
		destroyed = false;
		DontDestroyOnLoad(this);
		GetInstance();
		Application.runInBackground = false;
	}

	private void Start()
	{
		if (enemyPrefabs != null)
		{
			waveSpawner = ScriptableObject.CreateInstance<WaveSpawner>();
			waveSpawner.Initialize(enemyPrefabs, enemyBosses);
			StartNewGame();

			GameObject musicController = GameObject.FindGameObjectWithTag("MusicController");
			if (musicController != null)
			{
				bossMusicManager = musicController.GetComponent<BossMusicManager>();
			}
		}

		// Difficulty.Count is treated as "not chosen yet" and replaced with Normal.
		if (DifficultySettings.CurrentDifficulty == DifficultySettings.Difficulty.Count)
		{
			print("Setting difficulty.");
			DifficultySettings.CurrentDifficulty = DifficultySettings.Difficulty.Normal;
		}
	}

	private void StartNewGame()
	{
		score = 0;
		scoreMultiplier = 1f;
		
		playerLivesCount = playerStartingLivesCount;

		allEnemies.Clear();
		
		currentWaveId = 1;
		
		if (enemyPrefabs.Length > 0)
		{
			waveSpawner.SpawnWave(currentWaveId);
		}
		
		waitingForExplosions = false;

		gameOver = false;
	}

	//ensures static variable is set to null otherwise on subsequent playthroughs GetInstance()
	//would return null.
	private void OnApplicationQuit()
	{
		destroyed = true;
		gameController = null;
		singleton = null;
	}
	
	private void OnDestroy()
	{
		destroyed = true;
		gameController = null;
		singleton = null;
	}
	
	//the game is complete *after* all enemies and death explosions
	//are complete. This makes the last wave more exciting because you get
	//to watch the game destroy all the stuff left on-screen after your
	//last death.
	private void Update()
	{
		// The multiplier falls back to 1 if nothing scores within the cooldown.
		if (scoreMultiplier > 1 && Time.time - lastScoreTime >= DifficultySettings.ScoreMultiplierCooldown)
		{
			scoreMultiplier = 1f;
		}
		if(waitingForExplosions)
		{
			GameObject []enemies = GameObject.FindGameObjectsWithTag("Enemy");
			// After the last life, remaining enemies are told to die every frame until none are
			// left. The game-over scene then loads only after every death explosion has finished.
			if (enemies.Length == 0)
			{
				GameObject[] explosions = GameObject.FindGameObjectsWithTag("DeathExplosion");
				
				if (explosions.Length == 0)
				{
					EndGame();
				}
			}
			else
			{
				for (int i = 0; i < enemies.Length; i++)
				{
					enemies[i].SendMessage("Die", false);
				}
			}
		}
	}
	
	private void EndGame()
	{
		Application.LoadLevel(Levels.gameOver);
		waitingForExplosions = false;
	}
	
	private void BlowUpAllEnemies()
	{
		for (int i = 0; i < allEnemies.Count; i++)
		{
			DontDestroyOnLoad(allEnemies[i]);
			allEnemies[i].SendMessage("Die", false);
		}
	}
	
	private void SpawnNextWave()
	{
		waveSpawner.SpawnWave(++currentWaveId);

		if (waveSpawner.isBossWave && bossMusicManager != null)
		{
			bossMusicManager.ActivateBossMusic();
		}
		else if (bossMusicManager != null && bossMusicManager.bossMode)
		{
			bossMusicManager.DeactivateBossMusic();
		}
	}

	public long AddToScore(int scoreChange)
	{
		return AddToScore((long) scoreChange);
	}

	public long AddToScore(long scoreChange)
	{
		lock(this)
		{
			if(gameOver)
			{
				// Returns 0 after game over so callers can tell nothing was added.
				return 0;
			}
			// Each scoring event raises the multiplier by one. With a multiplier of 3, 100 points
			// adds 300 and the multiplier becomes 4.
			long actualPointsGained = (long)(scoreMultiplier * scoreChange);
			score += actualPointsGained;
			scoreMultiplier++;
			lastScoreTime = Time.time;
			return actualPointsGained;
		}
	}
	
	public bool PlayerLostLife()
	{
		// After game over, further hits only report true and no longer reduce lives.
		if(gameOver)
		{
			return true;
		}
		playerLivesCount--;
		scoreMultiplier = 1f;
		if (playerLivesCount == 0)
		{
			gameOver = true;
		}
		
		//blow up all enemies off-screen too
		if (gameOver)
		{
			BlowUpAllEnemies();
			waitingForExplosions = true;
		}
		
		return gameOver;
	}
	
	//return 'false' if the added lives went over the max # lives
	public bool AddPlayerLife(int lifeCount)
	{
		// Lives are added before clamping. With 8 lives, a cap of 9 and 2 added, the count ends at
		// 9 and false is returned.
		playerLivesCount += lifeCount;
		if(playerLivesCount > playerLivesCountMax)
		{
			playerLivesCount = playerLivesCountMax;
			return false;
		}
		return true;
	}
	
	public void RemoveEnemy(GameObject enemyObject)
	{
		allEnemies.Remove(enemyObject);
		
		// The next wave spawns only when the last tracked enemy is removed, and never after game
		// over or teardown.
		if (allEnemies.Count == 0 && gameOver == false && destroyed == false)
		{
			SpawnNextWave();
		}
	}
	
	public void AddEnemy(GameObject enemyObject)
	{
		allEnemies.Add(enemyObject);
	}
	
	public int GetWavesCompleted()
	{
		// Wave 1 in progress counts as 0 completed.
		return currentWaveId - 1;
	}

	public float GetEnemyHealthModifier()
	{
		// Integer division steps health up every ten waves. Waves 1-10 give 1.0, waves 11-20 give
		// 1.25, and wave 25 gives 1.5.
		return 1 + ((currentWaveId - 1) / 10) * 0.25f;
	}

	public Vector3 GetNearestEnemyPosition(Vector3 position, float speed)
	{
		//pick the closest enemy
		//its probably better to have the player shoot the most "aggressive" enemies but
		//for now its closest.
		float closestDistance = Mathf.Infinity;
		// With no enemies, the aim point is straight up at the scene's upper edge.
		Vector3 nearestEnemyPosition = new Vector3(position.x, SceneBounds._instance.upperBounds.y , position.z);
		Vector3 targetVelocity = Vector3.zero;

		for (int i = 0; i < allEnemies.Count; i++)
		{
			float distance = (allEnemies[i].transform.position - position).magnitude;
			if(distance < closestDistance)
			{
				closestDistance = distance;
				nearestEnemyPosition = allEnemies[i].transform.position;
				targetVelocity = allEnemies[i].rigidbody.velocity;
			}
		}

		//anticipate the location of the (moving)  target-enemy based on its velocity and
		//when the bullet will actually collide with it!
		Vector3 anticipatedTargetPosition = nearestEnemyPosition;
		float lastMovement = Mathf.Infinity;
		// Refines the lead at most 5 times, stopping once the estimate moves less than 0.1. For
		// example, a target 10 away with speed 20 takes 0.5 s, so the aim is its position plus 0.5
		// s of its velocity, and the distance is then re-measured.
		for(uint i = 0; lastMovement > 0.1f && i < 5; ++i)
		{
			float timeUntilBulletHitsTarget = (((anticipatedTargetPosition - position).magnitude) / speed);
			Vector3 newTargetPosition = nearestEnemyPosition + (timeUntilBulletHitsTarget * targetVelocity);
			lastMovement = (anticipatedTargetPosition - newTargetPosition).magnitude;
			anticipatedTargetPosition = newTargetPosition;
		}

		return anticipatedTargetPosition;
	}
}
