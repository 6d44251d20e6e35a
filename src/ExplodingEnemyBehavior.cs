/*
 * Spawns one explosion per offset when CreateExplosion is received, but only while the object is
 * being rendered. Each explosion's x and y scale are set to scale.
 */
using UnityEngine;

public class ExplodingEnemyBehavior : MonoBehaviour {
    public GameObject explosionPrefab;
    public float scale = 1f;
    public Vector3[] offsets = new Vector3[] { Vector3.zero };

    public void Awake()
    {
        if (offsets == null || offsets.Length == 0)
        {
            throw new System.Exception("Need an offset for explosions.");
        }
    }

    public virtual void CreateExplosion()
    {
        if (renderer.isVisible)
        {
            for (int i = 0; i < offsets.Length; i++)
            {
                // Offsets scale with the object's local scale; an offset of (0.5, 0, 0) on an
                // object scaled 2 places the explosion 1 unit right of centre.
                GameObject explosionObj = (GameObject)GameObject.Instantiate(explosionPrefab, transform.position + PiecewiseMultiply(offsets[i], transform.localScale), Quaternion.identity);

                explosionObj.transform.localScale = new Vector3(scale, scale, explosionObj.transform.localScale.z);
            }
        }
    }

    private Vector3 PiecewiseMultiply(Vector3 u, Vector3 v)
    {
        return new Vector3(u.x * v.x, u.y * v.y, u.z * v.z);
    }
}
