/*
 * Draws the game-over screen with the final score, the waves completed and a name field capped at
 * maxNameLength characters. Submitting records the score with HighScoreManager and switches to its
 * high-score list. Both that list and this screen offer a button back to the main menu.
 */
using System;
using UnityEngine;

public class GameOverScore : MonoBehaviour
{
	private GameState gameState;

	private bool showHighScores = false;

	private string playerName = "My Name";
	private int maxNameLength = 11;

	public GUIStyle bigWords;
	public GUISkin guiSkin;
	
	private int areaWidth = 350;
	private int areaHeight = 500;

	private void Awake()
	{
		gameState = GameState.GetInstance();
		if(gameState == null)
		{
			// Without a GameState there is no score to show, so the screen fails at once.
			throw new Exception();
		}
	}

	// Use this for initialization
	private void Start()
	{
		// Prefills the name with the one used at the last high-score entry.
		playerName = HighScoreManager.lastHighScoreName;
	}

	private void OnGUI()
	{
		GUI.skin = guiSkin;
		if (showHighScores)
		{
			if (HighScoreManager.singleton.RenderHighScoreList("Return to main menu", 50))
			{
				ReturnToMainMenu();
			}
		}
		else
		{
			// Centers the fixed-size area on screen: 350 by 500 on a 1920 by 1080 screen starts at
			// (785, 290).
			GUILayout.BeginArea(new Rect(Screen.width / 2 - areaWidth / 2, Screen.height / 2 - areaHeight / 2, areaWidth, areaHeight));

			GUILayout.Label("GAME\nOVER", guiSkin.customStyles[0]);
			GUILayout.Label("\n", guiSkin.customStyles[1]);
			GUILayout.Label(string.Format("Score: {0:N0}\n", gameState.score), guiSkin.customStyles[1]);
			GUILayout.Label(string.Format("Waves completed: {0:N0}", gameState.GetWavesCompleted()), guiSkin.customStyles[1]);

			GUILayout.Label("\n", guiSkin.customStyles[1]);
			GUILayout.Label("Enter your name:", guiSkin.customStyles[1]);
			playerName = GUILayout.TextField(playerName, maxNameLength);
			if (MyUI.UnexpandedCenteredButton("Submit Score"))
			{
				HighScoreManager.singleton.AddHighScore(playerName, gameState.score, gameState.GetWavesCompleted());
				// Hides this form from then on, so the score cannot be submitted again from it.
				showHighScores = true;
			}

			if (MyUI.UnexpandedCenteredButton("Return to main menu"))
			{
				ReturnToMainMenu();
			}

			GUILayout.EndArea();
		}
	}

	private void ReturnToMainMenu()
	{
		GameState.BackToMainMenu();
	}
}
