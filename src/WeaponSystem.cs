/*
 * Fires a laser volley whose shot count and prefab tier grow with an upgrade level from 1 to 9,
 * limited by a cooldown. Fire places a center shot plus up to two angled pairs, and CreateShot
 * turns each shot's velocity along its rotation. A static starting level carries a reduced level
 * into the next instance when this one is destroyed, until Reset restores it.
 */
using UnityEngine;

public class WeaponSystem : MonoBehaviour
{
    public GameObject[] laserPrefabs = new GameObject[2];
    public AudioClip[] laserSounds;
    private float nextLaserFireTime;
    private float laserCooldownTime;
    private const uint laserMaxLevel = 9;
    public uint laserLevel { get; private set; }
    /// <summary>
    /// Static, so it outlives each instance: Awake reads it and OnDestroy writes it.
    /// </summary>
    private static uint startingLaserLevel = 1;
    
    void Awake()
    {
        laserLevel = startingLaserLevel;
        nextLaserFireTime = 0;
        laserCooldownTime = 0.23f;
    }
    
    void Fire()
    {
        // A volley fires only once the time passes the moment set at the end of the previous
        // volley.
        if (Time.time > nextLaserFireTime)
        {
            // default position for center shot and additional shot positions
            Vector3 pos = transform.position + new Vector3(0, transform.lossyScale.y/2, 0);

            // shot down the center
            bool isMegaLaser = laserLevel >= 7;
            bool isSuperLaser = laserLevel >= 4 && laserLevel < 7;
            // Center-shot tier: levels 1–3 use prefab 0, 4–6 prefab 1, and 7 and up prefab 2. Each
            // outer pair reaches each tier one level later.
            int i = isMegaLaser ? 2 : (isSuperLaser ? 1 : 0);
            Instantiate(laserPrefabs[i], pos, Quaternion.identity);
            // shot left front and right front
            Vector3 posLeft = pos + new Vector3(-transform.lossyScale.x * 0.45f, -transform.lossyScale.y * 0.3f, 0 );
            Vector3 posRight = pos + new Vector3(transform.lossyScale.x * 0.45f, -transform.lossyScale.y * 0.3f, 0 );
            Quaternion rotationLeft = Quaternion.AngleAxis(-15f, Vector3.back);
            Quaternion rotationRight = Quaternion.AngleAxis(15f, Vector3.back);
            isMegaLaser = laserLevel >= 8;
            isSuperLaser = laserLevel >= 5 && laserLevel < 8;
            i = isMegaLaser ? 2 : (isSuperLaser ? 1 : 0);
            if (laserLevel >= 2)
            {
                CreateShot(laserPrefabs[i], posLeft, rotationLeft);
                CreateShot(laserPrefabs[i], posRight, rotationRight);
            }
            // shot left angled and right angled
            rotationLeft = Quaternion.AngleAxis(-30f, Vector3.back);
            rotationRight = Quaternion.AngleAxis(30f, Vector3.back);
            isMegaLaser = laserLevel >= 9;
            isSuperLaser = laserLevel >= 6 && laserLevel < 9;
            i = isMegaLaser ? 2 : (isSuperLaser ? 1 : 0);
            if (laserLevel >= 3)
            {
                CreateShot(laserPrefabs[i], posLeft, rotationLeft);
                CreateShot(laserPrefabs[i], posRight, rotationRight);
            }
            nextLaserFireTime = Time.time + laserCooldownTime;
            // The sound index comes from the 30-degree pair's tier, which is computed even when
            // that pair isn't fired below level 3.
            audio.PlayOneShot(laserSounds[i]);
        }        
    }
    private void CreateShot(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        GameObject go = (GameObject)Instantiate(prefab, position, rotation);
        // Keeps the prefab's initial speed but points it along the rotated up axis, so angled
        // shots travel in their facing direction.
        go.rigidbody.velocity = go.rigidbody.velocity.magnitude * (rotation * Vector3.up);
    }

    public void CreateDroneShot(Vector3 dronePosition, Quaternion rotation)
	{
        // Uses the same tier thresholds as the center shot in Fire.
        bool isMegaLaser = laserLevel >= 7;
        bool isSuperLaser = laserLevel >= 4 && laserLevel < 7;
        int i = isMegaLaser ? 2 : (isSuperLaser ? 1 : 0);
        CreateShot(laserPrefabs[i], dronePosition, rotation);
        audio.PlayOneShot(laserSounds[i]);
	}
    public bool ImproveWeapons()
    {
        // Returns false at the cap of 9, so callers can tell the upgrade had no effect.
        if (laserLevel < laserMaxLevel)
        {
            laserLevel++;
            return true;
        }
        return false;
    }

    void OnDestroy()
    {
        // save what level of weaponry the player ended on
        if (laserLevel > 6)
            startingLaserLevel = laserMaxLevel - 3;
        else if (laserLevel > 3)
            startingLaserLevel = 3;
        else
            startingLaserLevel = System.Math.Max(laserLevel - 1, 1);
    }
    public static void Reset()
    {
        // Awake only reads this value, so the reset applies from the next instance onward.
        startingLaserLevel = 1;
    }
}
