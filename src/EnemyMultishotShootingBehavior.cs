/*
 * Fires one shot per configured angle, each from its paired source; Awake rejects arrays of
 * different lengths.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class EnemyMultishotShootingBehavior : EnemyShootingBehavior {
    public EnemyShootingBehavior.ShotSource[] shotSources;
    public float[] shotAngles;

    protected override void Awake()
    {
        base.Awake();
        if (shotAngles.Length != shotSources.Length)
        {
            throw new System.Exception("Unequal numbers of shot sources and shot angles.");
        }
    }

    protected override void Shoot()
    {
        base.Shoot();
        for (int i = 0; i < shotAngles.Length; i++)
        {
            Quaternion rotationOffset = Quaternion.AngleAxis(shotAngles[i], Vector3.forward);
            // This rotates the enemy's downward facing about z; for an upright enemy, 30° gives a
            // direction of about (0.5, −0.87, 0). The shot itself takes only the offset rotation.
            Vector3 direction = rotationOffset * transform.rotation * Vector3.down;
            CreateShot(ShotPrefab, GetSourceLocation(shotSources[i]), rotationOffset, direction);
        }
    }
}
