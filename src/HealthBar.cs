/*
 * Draws a centered bar at the top of the screen showing the combined health of every
 * HealthBehavior on this object and its children. Start sums their health as the total. Update
 * re-sums it each frame, leaving out destroyed ones, and can ramp the bar up from empty over
 * animationStartupLength.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{
	public Vector2 size = new Vector2(400, 50);

	private float healthFraction = 1.0f;
	private int totalHealth;
	private int currentHealth;

	public Texture2D fullTexture;
	public Texture2D partialTexture;
	private HealthBehavior[] healthBehaviors;

	public float animationStartupLength;
	private bool animatingStartup = true;
	private float animationTimeElapsed = 0f;

	private void Awake()
	{
		if (fullTexture == null || partialTexture == null)
		{
			throw new System.NullReferenceException("Textures for HealthBar can't be null!");
		}

		if (animationStartupLength <= 0f)
		{
			// A length of zero or less skips the startup ramp, so Update never divides by it.
			animatingStartup = false; 
		}
	}

	// Use this for initialization
	private void Start()
	{
		healthBehaviors = this.GetComponentsInChildren<HealthBehavior>();
		for (int i = 0; i < healthBehaviors.Length; i++)
		{
			totalHealth += healthBehaviors[i].currentHealth;
		}
		currentHealth = totalHealth;

		if (animatingStartup)
		{
			healthFraction = 0f;
		}
	}
	
	// Update is called once per frame
	private void Update()
	{
		currentHealth = 0;
		for (int i = 0; i < healthBehaviors.Length; i++)
		{
			if (healthBehaviors[i] != null)
			{
				currentHealth += healthBehaviors[i].currentHealth;
			}
		}
		healthFraction = currentHealth * 1.0f / totalHealth;

		if (animatingStartup)
		{
			animationTimeElapsed += Time.deltaTime;

			if (animationTimeElapsed < animationStartupLength)
			{
				// Example: with total 200, current 150 and 0.5 s of a 2 s ramp elapsed, the
				// fraction is 0.75 × 0.25 = 0.1875.
				healthFraction *= animationTimeElapsed / animationStartupLength;
			}
			else
			{
				animatingStartup = false;
			}
		}
	}

	private void OnGUI()
	{
		Vector2 screenPoint = new Vector2((Screen.width - size.x) / 2, 10);
		GUI.BeginGroup(new Rect(screenPoint.x, screenPoint.y, size.x, size.y));
		GUI.Box(new Rect(0, 0, size.x, size.y), fullTexture);
		
		// The inner group clips the partial texture to the health fraction, so 0.5 of a 400-wide
		// bar shows 200 pixels.
		GUI.BeginGroup(new Rect(0, 0, size.x * healthFraction, size.y));
		GUI.Box(new Rect(0, 0, size.x, size.y), partialTexture);
		GUI.EndGroup();
		
		GUI.EndGroup();
	}
}
