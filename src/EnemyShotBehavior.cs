/*
 * An enemy projectile. Start multiplies the spawn velocity by speed. The shot is destroyed once it
 * is no longer visible, or when it hits the player, a drone or an enabled player shield, and
 * impacts play a collision sound. Only player and drone hits deal damage, scaled by the difficulty
 * multiplier.
 */
using UnityEngine;

public class EnemyShotBehavior : MonoBehaviour
{
    public float speed;
    public AudioClip onCollide;
    public GameObject deathAudioPlayer;
    public int damageAmount;

    void Awake()
    {
        // Kept across scene loads, so a live shot survives a level change until it leaves view.
        DontDestroyOnLoad(gameObject);
    }
    
    void Start()
    {
        rigidbody.velocity *= speed;
    }

    void Update() {
		if (!renderer.isVisible) {
			Die(false);
		}
	}
	
	void OnBecameInvisible() {
        if (gameObject.activeSelf && enabled){
            gameObject.SendMessage("Die", false);
        }
	}

    void OnTriggerEnter(Collider other)
    {
        bool dead = false;

        if (other.CompareTag("Player") || other.CompareTag("Drone"))
        {
            other.SendMessageUpwards("TakeDamage", (int)(damageAmount * DifficultySettings.EnemyDamageMultiplier));
            dead = true;
        }

        if (dead || (other.CompareTag("PlayerShield") && other.enabled))
        {
            GameObject audioObj = (GameObject)GameObject.Instantiate(deathAudioPlayer, transform.position, transform.rotation);
            audioObj.audio.clip = onCollide;
            audioObj.audio.Play();

            gameObject.SendMessage("Die", false);
        }
    }

    private void Die(bool givePoints)
    {
        Destroy(gameObject);
    }
}
