/*
 * Destroys one linked object when this object is destroyed; Awake throws if no link is assigned.
 */
using UnityEngine;

public class DestroyOtherOnDeath : MonoBehaviour
{
    public GameObject otherToDestroy;

    // Use this for initialization
    void Awake()
    {
        if (otherToDestroy == null)
        {
            throw new System.NullReferenceException("Other object can't be null.");
        }
    }

    void OnDestroy()
    {
        Destroy(otherToDestroy);
    }
}
