using UnityEngine;

// Places a ship when there is none, a short while after the last one was lost.
public class PlayerSpawner : MonoBehaviour
{
	public GameObject playerPrefab;
	public Vector3 startPosition = new Vector3(0, -2.5f, 0);
	public float respawnDelay = 2f;

	private GameObject player;
	private float spawnTime;

	void Update()
	{
		GameState gameState = GameState.GetInstance();
		if (player != null || gameState == null || gameState.IsGameOver)
		{
			spawnTime = Time.time + respawnDelay;
		}
		else if (Time.time >= spawnTime)
		{
			player = (GameObject)Instantiate(playerPrefab, startPosition, Quaternion.identity);
		}
	}
}
