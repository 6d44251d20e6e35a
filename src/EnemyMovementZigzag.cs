/*
 * Bounces an enemy between the side bounds. It starts moving left, and whenever its x sits on the
 * left or right bound, the horizontal velocity flips.
 */
using UnityEngine;

public class EnemyMovementZigzag : MonoBehaviour {
    public float sideToSideMagnitude;

    private SceneBounds sceneBounds;
    private Vector3 direction;
    private Vector3 leftwards = new Vector3(-1, 0, 0);
    private Vector3 rightwards = new Vector3(1, 0, 0);

    void Awake()
    {
        sceneBounds = SceneBounds.GetInstance();
        direction = leftwards;

        UpdateVelocity();
    }
	
	// Update is called once per frame
	void Update () {
        transform.position = sceneBounds.KeepWithinSideBounds(transform.position);

        if (Mathf.Abs(transform.position.x - sceneBounds.lowerBounds.x) <= float.Epsilon)
        {
            direction = rightwards;
            UpdateVelocity();
        }
        else if (Mathf.Abs(transform.position.x - sceneBounds.upperBounds.x) <= float.Epsilon)
        {
            direction = leftwards;
            UpdateVelocity();
        }
	}

    private void UpdateVelocity()
    {
        // Only x is replaced here; y is kept from the current body velocity and z is forced to 0.
        rigidbody.velocity = new Vector3(direction.x * sideToSideMagnitude, rigidbody.velocity.y, 0);
    }
}
