using UnityEngine;

public class BombPowerup : BasePowerup {
	/// <summary>
	/// Destroys all enemies on screen.
	/// </summary>
	/// <param name="playerObject">Object to apply bonus to.</param>
	protected override void BestowPowerup(GameObject playerObject) {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

        for (int i = 0; i < enemies.Length; i++) {
            // Enemies without a HealthBehavior or not currently rendered are skipped. The 500
            // damage is not scaled by difficulty.
            if (enemies[i].GetComponent<HealthBehavior>() != null && enemies[i].renderer.isVisible) {
                enemies[i].SendMessage("TakeDamage", 500);
            }
        }
    }

    protected override void  OnAwake()
    {
        type = PowerupType.Bomb;
    }
}
