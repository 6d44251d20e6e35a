using UnityEngine;

/// <summary>
/// Performs various actions when destroyed.
/// Must be added after any scripts which may stop it from being destroyed. Unity uses the last one added. Yeah.
/// </summary>
public class ActionOnDeath : MonoBehaviour
{
    public bool ignoreGameState = false;
    public GameObject[] toActivate; // Must send message that this deals damage in its OnDestroy method.
	public GameObject[] toTakeDamage;
	public int damageToDeal; // Amount of damage as input to TakeDamage.
	public GameObject[] toDestroy;
	public GameObject[] toCreate;
	public Vector3[] createOffset;
	
	void OnDestroy() {
        // Nothing below runs while GameState.destroyed is set, unless ignoreGameState overrides
        // it.
        if (ignoreGameState || !GameState.destroyed)
        {
            if (toActivate != null && toActivate.Length > 0)
            {
                for (int i = 0; i < toActivate.Length; i++)
                {
                    if (toActivate[i] != null)
                    {
                        toActivate[i].SetActive(true);
                    }
                }
            }
			if (toTakeDamage != null && toTakeDamage.Length > 0) {
				for (int i = 0; i < toTakeDamage.Length; i++) {
					if (toTakeDamage[i] != null) {
                        // Targets with no TakeDamage handler are skipped without an error.
                        toTakeDamage[i].SendMessage("TakeDamage", damageToDeal, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			if (toDestroy != null && toDestroy.Length > 0) {
				for (int i = 0; i < toDestroy.Length; i++) {
					if (toDestroy[i] != null) {
						Destroy(toDestroy[i]);
					}
				}
			}
			if (toCreate != null && toCreate.Length > 0) {
				for (int i = 0; i < toCreate.Length; i++) {
					if (toCreate[i] != null) {
						// createOffset may be shorter than toCreate. Prefabs past its end spawn at
						// this position with no offset, so 3 prefabs and 1 offset offsets only the
						// first.
						if (createOffset != null && createOffset.Length > i) {
							Instantiate(toCreate[i], transform.position + createOffset[i], transform.rotation);
						} else {
							Instantiate(toCreate[i], transform.position, transform.rotation);
						}
					}
				}
			}
        }
    }
}
