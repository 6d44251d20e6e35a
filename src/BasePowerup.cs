/*
 * Base class for collectible pickups. On wake it resets type to Null and then calls the subclass
 * OnAwake, which sets the real type. On Start it launches the body downward with a fixed spin and
 * then calls OnStart. The first player trigger climbs to the root object, passes it to
 * BestowPowerup, spawns the collect audio and destroys the pickup.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public abstract class BasePowerup : MonoBehaviour {
    public enum PowerupType
    {
        ExtraLives,
        WeaponUpgrade,
        Bomb,
        Drone,
        Null
    }

    public PowerupType type { get; protected set; }

    public float initialSpeed = -2f;
	public float initialAngularSpeed = 2f;
	public GameObject onPlayerCollectAudio;
	
	private bool applied;

    void Awake()
    {
        type = PowerupType.Null;

        VerificationHelpers.CheckObject(onPlayerCollectAudio, "OnPlayerCollectAudio cannot be null.");
        OnAwake();
    }

    void Start()
    {
        rigidbody.velocity = new Vector3(0, initialSpeed, 0);
        rigidbody.angularVelocity = new Vector3(0, 0, initialAngularSpeed);

        OnStart();
    }

    protected virtual void OnStart()
    {
    }

    protected abstract void OnAwake();
    protected abstract void BestowPowerup(GameObject playerObject);

	void OnTriggerEnter(Collider other) {
		// The applied flag stops a second trigger in the same frame from granting the bonus twice,
		// because Destroy only takes effect at the end of the frame.
		if (!applied && other.CompareTag("Player")) {
			applied = true;
			
			GameObject player = other.gameObject;
			while (player.transform.parent != null) {
				player = player.transform.parent.gameObject;
			}
			
			BestowPowerup(player);
			Instantiate(onPlayerCollectAudio, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
	
	void OnBecameInvisible() {
		// Leaving view alone is not enough; the pickup is removed only when it is also outside the
		// scene bounds.
		if (!SceneBounds.GetInstance().IsInBounds(transform.position)) {
			Destroy(gameObject);
		}
	}
}
