/*
 * Keeps up to three drones circling the owner at a fixed radius. Each drone sits at one of three
 * slot angles, and a shared phase angle advances every frame so all slots turn together. The
 * drones array stays packed: live drones occupy indices 0 to droneCount−1, new drones are
 * appended, and the drones after a dead one shift down. Slot angles are stored on each drone
 * rather than by array index, so this shifting never moves a drone around the circle.
 */
using UnityEngine;

[RequireComponent(typeof(WeaponSystem))]
public class DroneSystem : MonoBehaviour {
    public const int maxDrones = 3;
    public GameObject dronePrefab;

    private int droneCount;
    private DroneBehavior[] drones = new DroneBehavior[maxDrones];
    private float[] rotationPositions = new float[maxDrones];
    private WeaponSystem weaponSystem;
    private float rotationCycle;

    public static float rotationVelocity = 120f;
    public static float distanceFromPlayer = 0.4f;

    void Awake()
    {
        VerificationHelpers.CheckObject(dronePrefab, "Drone prefab can't be null.");

        // The 120° spacing is fixed and matches maxDrones of 3, giving slots at 0°, 120° and 240°.
        float degreeStep = 120f;
        for (int i = 0; i < rotationPositions.Length; i++)
        {
            rotationPositions[i] = degreeStep * i;
        }
    }

    // Use this for initialization
    void Start()
    {
        weaponSystem = gameObject.GetComponent<WeaponSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        rotationCycle += rotationVelocity * Time.deltaTime;

        // Keeps the phase at or below 360 so it cannot grow without limit.
        while (rotationCycle > 360)
        {
            rotationCycle -= 360;
        }

        for (int i = 0; i < droneCount; i++)
        {
            drones[i].transform.position = GetPosition(drones[i].rotationPoint);
        }
    }

    private Vector3 GetPosition(float rotationPosition)
    {
        // For example, slot 120° with phase 30° gives an angle of 150°, which places the drone
        // about (−0.35, 0.2) from the centre at radius 0.4.
        return transform.position + distanceFromPlayer * new Vector3(Mathf.Cos((rotationPosition + rotationCycle) * Mathf.Deg2Rad), Mathf.Sin((rotationPosition + rotationCycle) * Mathf.Deg2Rad), 0);
    }

    public bool AddDrone()
    {
        if (droneCount == maxDrones)
        {
            return false;
        }
        else
        {
            CreateOrbitingDrone();
            return true;
        }
    }

    private void CreateOrbitingDrone()
    {
        float rotationPoint = 0;

        // Picks the first slot angle that no live drone uses; with 0° and 240° taken, 120° is
        // chosen. With no drones present, slot 0° is used directly.
        if (droneCount != 0)
        {
            for (int i = 0; i < rotationPositions.Length; i++)
            {
                bool conflict = false;
                for (int j = 0; j < droneCount; j++)
                {
                    if (drones[j].rotationPoint == rotationPositions[i])
                    {
                        conflict = true;
                        break;
                    }
                }

                if (!conflict)
                {
                    rotationPoint = rotationPositions[i];
                    break;
                }
            }
        }

        GameObject droneObj = (GameObject)GameObject.Instantiate(dronePrefab, GetPosition(rotationPoint), Quaternion.identity);
        DroneBehavior droneBehavior = droneObj.GetComponent<DroneBehavior>();
        droneBehavior.Initialize(weaponSystem, this, rotationPoint);

        drones[droneCount++] = droneBehavior;
    }

    public void OnDroneDeath(DroneBehavior deadBehavior)
    {
        bool adjust = false;
        for (int i = 0; i < droneCount; i++)
        {
            if (!adjust)
            {
                if (drones[i] == deadBehavior)
                {
                    adjust = true;
                    drones[i] = null;
                }
            }
            else
            {
                drones[i - 1] = drones[i];
                drones[i] = null;
            }
        }

        // Assumes the drone was in the list, since the count drops either way.
        droneCount--;
    }

    public void OnDestroy()
    {
        if (!GameState.destroyed)
        {
            for (int i = 0; i < droneCount; i++)
            {
                drones[i].SystemDestroyed();
            }
        }
    }
}
