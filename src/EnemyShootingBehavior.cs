/*
 * Base class for enemy guns. The timer runs only after the enemy has been seen, and every
 * SecondsPerShot seconds it calls Shoot. Shoot plays the attached sound, and subclasses spawn
 * their shots through GetSourceLocation and CreateShot.
 */
using UnityEngine;

public abstract class EnemyShootingBehavior : MonoBehaviour {
    public enum ShotSource
    {
        Front,
        FrontLeft,
        FrontRight,
        Back,
        BackLeft,
        BackRight,
        LeftSide,
        RightSide
    }

    public GameObject ShotPrefab;
    public float SecondsPerShot;
    public bool randomStart;
    
    private float timeSinceShot;
    
    protected bool canShoot;
    
    protected virtual void Awake()
    {
        if (randomStart)
        {
            // Pre-filling the timer brings the first shot forward: with 2 s per shot and 0.5
            // pre-filled, it fires 1.5 s after the enemy becomes visible.
            timeSinceShot = Random.Range(0, SecondsPerShot);
        }
        else
        {
            timeSinceShot = 0;
        }

        canShoot = false;
    }

    /// <summary>
    /// Nothing here clears canShoot, so the enemy keeps firing after it leaves view.
    /// </summary>
    void OnBecameVisible()
    {
        canShoot = true;
    }

    void Update() {
        if (canShoot)
        {
            timeSinceShot += Time.deltaTime;

            if (timeSinceShot >= SecondsPerShot)
            {
                Shoot();
                // The timer is reset to 0 rather than reduced by SecondsPerShot, so the overshoot
                // from the firing frame is dropped.
                timeSinceShot = 0;
            }
        }
    }

    protected virtual void Shoot()
    {
        audio.Play();
    }

    /// <summary>
    /// Gets the position of a shot spawn (for a shot of 0 size).
    /// </summary>
    /// <param name="source">Which source to use.</param>
    /// <returns>The position of the shot source.</returns>
    protected Vector3 GetSourceLocation(ShotSource source)
    {
        Vector3 position = transform.position;

        switch (source)
        {
            case ShotSource.Front:
            case ShotSource.FrontLeft:
            case ShotSource.FrontRight:
                // Front is the −y side. Offsets are half the world scale and ignore rotation, so
                // on a 2×1 enemy the FrontLeft source sits at (−1, −0.5) from the centre.
                position -= new Vector3(0, transform.lossyScale.y / 2, 0);
                break;
            case ShotSource.Back:
            case ShotSource.BackLeft:
            case ShotSource.BackRight:
                position += new Vector3(0, transform.lossyScale.y / 2, 0);
                break;
        }

        switch (source)
        {
            case ShotSource.FrontLeft:
            case ShotSource.BackLeft:
            case ShotSource.LeftSide:
                position -= new Vector3(transform.lossyScale.x / 2, 0, 0);
                break;
            case ShotSource.FrontRight:
            case ShotSource.BackRight:
            case ShotSource.RightSide:
                position += new Vector3(transform.lossyScale.x / 2, 0, 0);
                break;
        }

        return position;
    }

    protected void CreateShot(GameObject prefab, Vector3 position, Quaternion rotation, Vector3 direction)
    {
        GameObject shotObj = (GameObject)GameObject.Instantiate(prefab, position, rotation);
        // The direction vector becomes the velocity exactly as given.
        shotObj.rigidbody.velocity = direction;
    }
}
