/*
 * Flies up at its speed, deals its damage times the difficulty multiplier to an enemy it touches,
 * then goes, as it also does off screen.
 */
using UnityEngine;

public class LaserShotBehavior : MonoBehaviour
{
	public float speed;
	public int damage;

	void Awake()
	{
		rigidbody.velocity = Vector3.up * speed;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Enemy"))
		{
			other.SendMessageUpwards("TakeDamage", (int)(damage * DifficultySettings.PlayerDamageMultiplier));
			Destroy(gameObject);
		}
	}

	void OnBecameInvisible()
	{
		Destroy(gameObject);
	}
}
