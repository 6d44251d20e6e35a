using UnityEngine;

// Drops one of its powerups, by chance, when its enemy is killed.
public class PowerupDropBehavior : MonoBehaviour
{
	public GameObject[] powerupPrefabs;
	public float dropChance = 0.1f;

	private bool dropped;

	void Die(bool givePoints)
	{
		if (dropped || !givePoints)
		{
			return;
		}

		dropped = true;
		if (Random.value < dropChance * DifficultySettings.PowerupDropRateMultiplier * GameState.PowerupDropModifier())
		{
			Instantiate(powerupPrefabs[Random.Range(0, powerupPrefabs.Length)], transform.position, Quaternion.identity);
		}
	}
}
