/*
 * Tracks hit points for one object and sends Die when they reach 0. Damage never takes them below
 * 0, and healing never takes them above maxHealth. Timed invulnerability and a death-dependent
 * parent flag each block damage, and such a parent becomes damageable only when a child dies and
 * passes it damageToParentOnDeath.
 */
using System.Collections;
using UnityEngine;

public class HealthBehavior : MonoBehaviour
{
	public int maxHealth;
	public int initialHealth;
	public int currentHealth { get;  protected set; }
	protected float invincibilityStopTime;

	public bool isDeathDependentParent;
	public GameObject deathDependentParent;
	public int damageToParentOnDeath;
	public float invincibilityTimeLength = 1.5f;

	private void Awake()
	{
		if (this.CompareTag("Enemy"))
		{
			// Enemy health grows 25% every ten waves: on wave 11 the modifier is 1.25, so 100
			// initial health becomes 125.
			currentHealth = (int)(initialHealth * GameState.GetInstance().GetEnemyHealthModifier());
		}
		else
		{
			currentHealth = initialHealth;
		}
	}

	public void ActivateInvulnerability()
	{
		StartCoroutine("ActivateInvulnerabilityCoroutine");
	}

	private IEnumerator ActivateInvulnerabilityCoroutine()
	{
		// Recording the stop time makes CanTakeDamage refuse damage for the same span that the
		// coroutine waits.
		invincibilityStopTime = Time.time + invincibilityTimeLength;
		SendMessage("OnInvulnerable", SendMessageOptions.DontRequireReceiver);

		yield return new WaitForSeconds(invincibilityTimeLength);
		
		SendMessage("OnVulnerable", SendMessageOptions.DontRequireReceiver);
	}
	
	public bool CanTakeDamage()
	{
		return (isDeathDependentParent == false
		        && Time.time >= invincibilityStopTime);
	}

	public void TakeMaxDamage()
	{
		TakeDamage(maxHealth);
	}

	public void TakeDamage(int damageAmount)
	{
		if (CanTakeDamage())
		{
			currentHealth = Mathf.Max(currentHealth - damageAmount, 0);
			
			if (currentHealth == 0 && isDeathDependentParent == false)
			{
				gameObject.SendMessage("Die", true);
				if(deathDependentParent != null)
				{
					deathDependentParent.SendMessage("HealthChildDied", damageToParentOnDeath, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	private void HealthChildDied(int damageFromChild)
	{
		// Clearing the flag first lets the child's damage pass CanTakeDamage, though active
		// invulnerability still blocks it.
		isDeathDependentParent = false;
		TakeDamage(damageFromChild);
	}
	
	public void AddHealth(int healthAmount)
	{
		currentHealth = Mathf.Min(currentHealth + healthAmount, maxHealth);
	}		
}
