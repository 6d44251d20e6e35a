using UnityEngine;

public class WaveSpawner : ScriptableObject
{
	public bool isBossWave { get; private set; }

	private GameObject[] enemyPrefabs;
	private GameObject[] enemyBosses;
	private int nextBoss;
	private float enemySpacing = 1.5f;

	public void Initialize(GameObject[] enemyPrefabs, GameObject[] enemyBosses)
	{
		this.enemyPrefabs = enemyPrefabs;
		this.enemyBosses = enemyBosses;
		nextBoss = 0;
	}

	// Enemies start above the top of the play area and fly in one after another;
	// every fifth wave is a boss, the bosses taken in turn.
	public void SpawnWave(int waveId)
	{
		SceneBounds bounds = SceneBounds.GetInstance();
		isBossWave = waveId % 5 == 0 && enemyBosses != null && enemyBosses.Length > 0;
		if (isBossWave)
		{
			Instantiate(enemyBosses[nextBoss], new Vector3(0, bounds.upperBounds.y + 2, 0), Quaternion.identity);
			nextBoss = (nextBoss + 1) % enemyBosses.Length;
			return;
		}

		for (int i = 0; i < 2 + waveId; i++)
		{
			GameObject prefab = enemyPrefabs[Random.Range(0, enemyPrefabs.Length)];
			float x = Random.Range(bounds.lowerBounds.x, bounds.upperBounds.x);
			Instantiate(prefab, new Vector3(x, bounds.upperBounds.y + 1 + i * enemySpacing, 0), Quaternion.identity);
		}
	}
}
