/*
 * Draws the score, multiplier and lives at the top left on each GUI pass and reads the pause,
 * music and sound keys each frame; both stop once GameState reports the game over. Pausing sets
 * Time.timeScale to 0, and the Resume button in the centred panel toggles it back to 1.
 */
using UnityEngine;

// Score, multiplier and lives during play; ESC or F1 pause, F5 and F6 toggle music and sound.
public class InGameUI : MonoBehaviour
{
	private GameState gameState;
	private bool paused;

	private int areaWidth = 200;
	private int areaHeight = 100;

	void Awake()
	{
		gameState = GetComponent<GameState>();
	}

	void Update()
	{
		if (gameState.IsGameOver)
		{
			return;
		}

		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.F1))
		{
			TogglePause();
		}
		if (Input.GetKeyDown(KeyCode.F5))
		{
			GlobalOptions.singleton.ToggleEnableMusic();
		}
		if (Input.GetKeyDown(KeyCode.F6))
		{
			GlobalOptions.singleton.ToggleEnableSound();
		}
	}

	void TogglePause()
	{
		paused = !paused;
		Time.timeScale = paused ? 0 : 1;
	}

	void OnGUI()
	{
		if (gameState.IsGameOver)
		{
			return;
		}

		GUILayout.BeginArea(new Rect(10, 10, areaWidth, areaHeight));
		// N0 groups thousands in the current culture: 12345 shows as 12,345 under English
		// settings.
		GUILayout.Label(string.Format("Score: {0:N0}", gameState.score));
		GUILayout.Label("Multiplier: x" + gameState.scoreMultiplier);
		GUILayout.Label("Lives: " + gameState.playerLivesCount);
		GUILayout.EndArea();

		if (paused)
		{
			GUILayout.BeginArea(new Rect((Screen.width / 2) - (areaWidth / 2), MenuHelpers.AllTops, areaWidth, areaHeight));
			GUILayout.Label("Paused", "centeredMenuText");
			if (MyUI.UnexpandedCenteredButton("Resume"))
			{
				TogglePause();
			}
			GUILayout.EndArea();
		}
	}
}
