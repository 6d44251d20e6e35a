/*
 * Grants extra lives on pickup. If that would exceed GameState's life cap, it instead awards 25000
 * points, scaled by the current score multiplier, and shows the gain as floating text at the
 * pickup's viewport position.
 */
using UnityEngine;

public class ExtraLivesPowerup : BasePowerup
{
	public int lives = 1;

	public GameObject deathPointText;

	protected override void OnAwake()
	{
		type = PowerupType.ExtraLives;
		VerificationHelpers.CheckObject(deathPointText, "Death point text can't be null.");
	}
	
	protected override void BestowPowerup(GameObject playerObject)
	{
		GameState state = GameState.GetInstance();
		if(state != null)
		{
			if (state.AddPlayerLife(lives) == false)
			{
				long bonusPoints = state.AddToScore(25000);
				// AddToScore returns 0 after game over, so no text appears then.
				if(bonusPoints > 0)
				{
					var screenPosition = GameObject.FindGameObjectWithTag("MainCamera").camera.WorldToScreenPoint(transform.position);
					var viewportPosition = new Vector3(screenPosition.x / Screen.width, screenPosition.y / Screen.height, 0);
					GameObject textObject = (GameObject)Object.Instantiate(deathPointText, viewportPosition, Quaternion.identity);
					textObject.guiText.text = "+" + bonusPoints;
				}
			}
		}
	}
}
