/*
 * Moves the ship each frame by the held direction keys at its speed, clamped into SceneBounds, and
 * sends Fire to its own components while Space is held. It starts invulnerable, and Die takes a
 * life, explodes and removes the ship only once.
 */
using UnityEngine;

// The ship's controls: arrow keys or W-A-S-D move it inside the play area, Space fires.
[RequireComponent(typeof(WeaponSystem))]
public class PlayerBehavior : MonoBehaviour
{
	public float speed = 4f;

	private SceneBounds sceneBounds;
	private bool dying;

	void Awake()
	{
		sceneBounds = SceneBounds.GetInstance();
	}

	void Start()
	{
		GetComponent<HealthBehavior>().ActivateInvulnerability();
	}

	void Update()
	{
		Vector3 direction = Vector3.zero;
		if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
		{
			// Diagonals are not normalised: at speed 4 the ship moves about 5.66 units a second
			// diagonally.
			direction.x -= 1;
		}
		if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
		{
			direction.x += 1;
		}
		if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
		{
			direction.y += 1;
		}
		if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
		{
			direction.y -= 1;
		}

		Vector3 position = transform.position + direction * speed * Time.deltaTime;
		transform.position = new Vector3(
			Mathf.Clamp(position.x, sceneBounds.lowerBounds.x, sceneBounds.upperBounds.x),
			Mathf.Clamp(position.y, sceneBounds.lowerBounds.y, sceneBounds.upperBounds.y),
			position.z);

		if (Input.GetKey(KeyCode.Space))
		{
			SendMessage("Fire");
		}
	}

	void Die(bool givePoints)
	{
		// Destroy waits until the end of the frame, so without this a second Die before then would
		// take another life.
		if (dying)
		{
			return;
		}

		dying = true;
		GameState.GetInstance().PlayerLostLife();
		SendMessage("CreateExplosion");
		Destroy(gameObject);
	}
}
