/*
 * Drives one enemy. It registers with GameState on wake and unregisters on destroy. It moves
 * either through physics or, for kinematic bodies, by integrating velocity and acceleration
 * itself, and is always clamped to the side bounds. Die runs only once and awards points only when
 * asked to.
 */
using UnityEngine;

public class EnemyBehavior : MonoBehaviour {
    public int pointValue;
    public GameObject deathPointText;
    public Vector3 velocity;
    public Vector3 acceleration;

    public bool isBoss;
    public float minimumY = 2f;

    private bool wasOnceVisible;
    private SceneBounds sceneBounds;
    private bool dying;

    void Awake()
    {
        sceneBounds = SceneBounds.GetInstance();
        wasOnceVisible = false;

        GameState gameInstance = GameState.GetInstance();
        if (gameInstance != null)
        {
            gameInstance.AddEnemy(gameObject);
        }
        else
        {
            Debug.Log("Unable to add enemy " + GetHashCode());
        }

        // Non-kinematic bodies get their start velocity once here and are then driven by physics.
        if (!rigidbody.isKinematic)
        {
            rigidbody.velocity = velocity;
        }
    }

    void FixedUpdate()
    {
        if (!rigidbody.isKinematic)
        {
            rigidbody.AddForce(acceleration, ForceMode.Acceleration);
        }
    }

    void Update()
    {
        if (rigidbody.isKinematic)
        {
            // This is an Euler step: with velocity (0,−2,0), acceleration (0,−1,0) and a 0.1 s
            // frame, velocity becomes −2.1 and the enemy moves 0.21 down.
            velocity += acceleration * Time.deltaTime;
            transform.position += velocity * Time.deltaTime;
        }

        transform.position = sceneBounds.KeepWithinSideBounds(transform.position);

        if (isBoss)
        {
            // Bosses are pinned at minimumY. Zeroing the fields ends hand-integrated motion; a
            // physics-driven boss keeps its body velocity and is simply clamped back each frame.
            if (transform.position.y < minimumY)
            {
                transform.position = new Vector3(transform.position.x, minimumY, transform.position.z);
                velocity = Vector3.zero;
                acceleration = Vector3.zero;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (wasOnceVisible && other.CompareTag("Player")) {
            OnCrashedIntoPlayer(other.gameObject);
        }
    }

    void OnCrashedIntoPlayer(GameObject player)
    {
        if (!isBoss)
        {
            Die(false);
        }
    }

    private void Die(bool givePoints)
    {
        // Several triggers can call Die before Destroy takes effect, so the dying flag prevents a
        // second death.
        if (dying)
        {
            return;
        }

        dying = true;
        GameState gameState = GameState.GetInstance();
        SendMessage("CreateExplosion", SendMessageOptions.DontRequireReceiver);

        if (gameState != null && givePoints)
        {
            // The score is pointValue scaled by the enemy health modifier and truncated.
            // AddToScore's return value is what gets displayed, and nothing is shown when it is
            // zero or less.
            long pointsAwarded = gameState.AddToScore((long)(pointValue * gameState.GetEnemyHealthModifier()));
            if (pointsAwarded > 0)
            {
                Vector3 screenPoint = GameObject.FindGameObjectWithTag("MainCamera").camera.WorldToScreenPoint(transform.position);
                Vector3 viewportPoint = new Vector3(screenPoint.x / Screen.width, screenPoint.y / Screen.height, 0);
                GameObject textObj = (GameObject)GameObject.Instantiate(deathPointText, viewportPoint, Quaternion.identity);
                textObj.guiText.text = "+" + pointsAwarded;
            }
        }

        Destroy(gameObject);
    }

    void OnDestroy()
    {
        wasOnceVisible = false;

        GameState gameState = GameState.GetInstance();
        if (gameState != null)
        {
            gameState.RemoveEnemy(gameObject);
        }
    }

    void OnBecameVisible()
    {
        wasOnceVisible = true;
    }

	void OnBecameInvisible() {
        // The enemy dies when IsAboveBottomBound holds for its position, or when it has been seen
        // before and is now outside the scene bounds.
        if (sceneBounds.IsAboveBottomBound(transform.position) || (wasOnceVisible && !sceneBounds.IsInBounds(transform.position)))
        {
            Die(false);
		}
	}
}
