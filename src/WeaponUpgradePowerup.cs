/*
 * On collection, asks the ship's WeaponSystem to improve; when that returns false it adds 500 to
 * the score instead and, if GameState returns more than 0, shows that value as floating text at
 * the pickup's screen spot.
 */
using UnityEngine;

public class WeaponUpgradePowerup : BasePowerup
{
	public GameObject deathPointText;

	protected override void OnAwake()
	{
		type = PowerupType.WeaponUpgrade;
	}

	protected override void BestowPowerup(GameObject playerObject)
	{
		if (!playerObject.GetComponent<WeaponSystem>().ImproveWeapons())
		{
			long pointValue = GameState.GetInstance().AddToScore(500);
			if (pointValue > 0)
			{
				Vector3 screenPoint = GameObject.FindGameObjectWithTag("MainCamera").camera.WorldToScreenPoint(transform.position);
				Vector3 viewportPoint = new Vector3(screenPoint.x / Screen.width, screenPoint.y / Screen.height, 0);
				GameObject textObj = (GameObject)GameObject.Instantiate(deathPointText, viewportPoint, Quaternion.identity);
				textObj.guiText.text = "+" + pointValue;
			}
		}
	}
}
