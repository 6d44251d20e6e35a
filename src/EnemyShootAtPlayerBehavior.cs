/*
 * Aims each shot at the object tagged Player, flattened to the play plane and normalised to unit
 * length. If no player exists, nothing is fired, but the base sound still plays.
 */
using UnityEngine;

public class EnemyShootAtPlayerBehavior : EnemyShootingBehavior {
    public EnemyShootingBehavior.ShotSource shotSource;

    protected override void Shoot()
    {
        base.Shoot();

        GameObject target = GameObject.FindGameObjectWithTag("Player");
        if (target != null)
        {
            Vector3 position = target.transform.position;
            Vector3 direction = position - transform.position;
            direction.Set(direction.x, direction.y, 0);
            direction.Normalize();

            CreateShot(ShotPrefab, GetSourceLocation(shotSource), Quaternion.FromToRotation(Vector3.up, direction), direction);
        }
    }
}
