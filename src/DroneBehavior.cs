/*
 * Controls one orbiting drone. DroneSystem creates it and passes in the weapon system, its owner
 * and its slot angle through Initialize. Every shotTimer seconds it fires at the nearest enemy. On
 * destruction it reports back to its owner unless that link was cleared first.
 */
using UnityEngine;

public class DroneBehavior : MonoBehaviour {
    public float shotTimer = 1f;

    public float rotationPoint { get; private set; }

    private WeaponSystem weaponSystem;
    private DroneSystem droneSystem;
    private float nextShotTime;

    public void Initialize(WeaponSystem weapons_in, DroneSystem droneSystem_in, float rotationPosition_in)
    {
        weaponSystem = weapons_in;
        droneSystem = droneSystem_in;
        rotationPoint = rotationPosition_in;
    }

    void Start()
    {
        nextShotTime = Time.time + shotTimer;
    }

    void Update()
    {
        if (Time.time >= nextShotTime)
        {
            Vector3 target = GameState.GetInstance().GetNearestEnemyPosition(transform.position, 5f);
            Vector3 direction = target - transform.position;
            // Zeroing z keeps the aim in the play plane, so the shot rotates only about the z
            // axis.
            direction.Set(direction.x, direction.y, 0);

            weaponSystem.CreateDroneShot(transform.position, Quaternion.FromToRotation(Vector3.up, direction));
            nextShotTime = Time.time + shotTimer;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy")) {
            other.SendMessageUpwards("TakeDamage", 50);
            SendMessage("TakeMaxDamage");
        }
    }

    public void SystemDestroyed()
    {
        // Clearing the owner first keeps OnDestroy from calling back into a system that is itself
        // being destroyed.
        droneSystem = null;

        Die();
    }

    public void Die()
    {
        SendMessage("CreateExplosion");
        Destroy(gameObject);
    }

    public void OnDestroy()
    {
        if (droneSystem != null)
        {
            droneSystem.OnDroneDeath(this);
        }
    }
}
