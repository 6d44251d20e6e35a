/*
 * Draws the start menu with Unity's immediate-mode GUI. OnGUI runs on every GUI event, draws the
 * title and social icons, then lets menuChoice pick the one screen to lay out. Each screen's
 * buttons only assign menuChoice, so the new screen appears on the next OnGUI pass while the rest
 * of the current pass still draws the old one. Picking a difficulty resets WeaponSystem and loads
 * the game level. The Powerups screen also moves world-space objects under powerupParent beside
 * its text rows, and deactivates them when either of its back buttons is pressed.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// MainMenu has no case of its own in OnGUI's switch; the default branch draws it.
	/// </summary>
	enum MenuChoice { MainMenu, QueryDifficulty, HighScores, About, Credits, HowToPlay, Controls, Powerups, Options };

	/// <summary>
	/// Top edge in GUI pixels, measured down from the top of the screen, shared by the main button
	/// column, difficulty selector, How to Play, Controls, Powerups and the snapped-mode message.
	/// </summary>
	const int optionsTop = 250;
	const int difficultySelectorWidth = 158;
	const int difficultySelectorHeight = 300;
	const int difficultySelectorVerticalOffset = 50;
	/// <summary>
	/// This is the only state that selects the screen, and it persists between OnGUI passes; it
	/// starts on the main menu each time the component is created.
	/// </summary>
	MenuChoice menuChoice = MenuChoice.MainMenu;

	public GUISkin defaultSkin;

	/// <summary>
	/// Absolute GUI rectangle for the social icon row, set in the inspector; the row is drawn on
	/// every screen and is not centered.
	/// </summary>
	public int socialAreaLeft;
	public int socialAreaTop;
	public int socialAreaWidth;
	public int socialAreaHeight;

	public Texture facebookTexture;
	public Texture twitterTexture;
	public Texture websiteTexture;

	/// <summary>
	/// Sizes passed to ShowHowToPlay and ShowPowerups; the Powerups width also decides where the
	/// powerup objects are placed.
	/// </summary>
	public int howToPlayWidth;
	public int howToPlayHeight;
	public int powerupWidth;
	public int powerupHeight;
	/// <summary>
	/// powerupParent is shown while the Powerups screen is open; the three objects below it are
	/// placed at thirds of the distance between the two reference points computed in ShowPowerups.
	/// </summary>
	public GameObject powerupParent;
	public GameObject obj2ndFromTop;
	public GameObject obj3rdFromTop;
	public GameObject obj4thFromTop;

	/// <summary>
	/// Pixel offsets added to the vertical position of the High Scores list, the About panel and
	/// the Credits panel.
	/// </summary>
	public int HighScoreVerticalAdjustment;
	public int AboutVerticalAdjustment;
	public int creditsVerticalAdjustment;

	/// <summary>
	/// Default size of the main button column and the snapped-mode message area; ShowAbout declares
	/// locals with the same names that hide these.
	/// </summary>
	int areaWidth = 120;
	int areaHeight = 300;

	int creditsWidth = 500;
	int creditsHeight = 400;

	/// <summary>
	/// GUILayout returns the scroll offset on each pass, so it is kept in a field to carry it to
	/// the next pass; it is reset to zero when leaving Credits.
	/// </summary>
	Vector2 creditsScrollPosition = Vector2.zero;

	/// <summary>
	/// Shared by the social icons and the About screen links.
	/// </summary>
	public static string facebookUrl = "http://facebook.com/FernwoodGames";
	public static string twitterUrl = "http://twitter.com/FernwoodGames";
	public static string websiteUrl = "http://fernwoodgames.example";

	void OnGUI()
	{
		// Set first so every control drawn in this pass, the title and icons included, uses the
		// inspector skin and its named styles such as centeredMenuText.
		GUI.skin = defaultSkin;
		MyUI.RenderTitle();
		RenderSocial();
		if (MyUI.InSnappedMode())
		{
			// Centering example: with areaWidth 120 on a 1024-pixel-wide screen the left edge is
			// 512 - 60 = 452; integer division drops any odd half pixel.
			GUILayout.BeginArea(new Rect((Screen.width / 2) - (areaWidth / 2), optionsTop, areaWidth, areaHeight));
			GUILayout.Label("Unsnap the game to play.", "centeredMenuText");
			GUILayout.EndArea();
		}
		else
		{
			switch (menuChoice)
			{
				case MenuChoice.QueryDifficulty:
					ShowDifficultySelector();
					break;
				case MenuChoice.HowToPlay:
					ShowHowToPlay(howToPlayWidth, howToPlayHeight);
					break;
				case MenuChoice.Controls:
					ShowControls();
					break;
				case MenuChoice.Powerups:
					ShowPowerups(powerupWidth, powerupHeight);
					break;
				case MenuChoice.HighScores:
					ShowHighScores();
					break;
				case MenuChoice.About:
					ShowAbout();
					break;
				case MenuChoice.Credits:
					ShowCredits();
					break;
				case MenuChoice.Options:
					// ShowOptions returns true only on the pass where its Back button is clicked,
					// and that click also saves preferences.
					if(MenuHelpers.ShowOptions(defaultSkin))
					{
						menuChoice = MenuChoice.MainMenu;
					}
					break;
				default:
					GUILayout.BeginArea(new Rect((Screen.width / 2) - (areaWidth / 2), optionsTop, areaWidth, areaHeight));
					GUILayout.BeginVertical();

					if (GUILayout.Button("New Game"))
					{
						menuChoice = MenuChoice.QueryDifficulty;
					}
					// Empty labels act as vertical spacers between button groups.
					GUILayout.Label(string.Empty);
					if (GUILayout.Button("How to Play"))
					{
						menuChoice = MenuChoice.HowToPlay;
					}
					if (GUILayout.Button("High Scores"))
					{
						menuChoice = MenuChoice.HighScores;
					}
					if (GUILayout.Button("Options"))
					{
						menuChoice = MenuChoice.Options;
					}

					if (GUILayout.Button("About"))
					{
						menuChoice = MenuChoice.About;
					}
					if (GUILayout.Button("Credits"))
					{
						menuChoice = MenuChoice.Credits;
					}

					GUILayout.Label(string.Empty);
					if (GUILayout.Button("Exit"))
					{
						MenuHelpers.ExitApplication();
					}
					GUILayout.EndVertical();
					GUILayout.EndArea();
					break;
			}
		}
	}

	void RenderSocial()
	{
		// The icons use the label style so they draw as bare images, and ExpandWidth(false) keeps
		// each one at its own size instead of stretching it across the row.
		Rect renderArea = new Rect(socialAreaLeft, socialAreaTop, socialAreaWidth, socialAreaHeight);
		GUILayout.BeginArea(renderArea);
		GUILayout.BeginHorizontal();
		if (GUILayout.Button(facebookTexture, "label", GUILayout.ExpandWidth(false)))
		{
			Application.OpenURL(facebookUrl);
		}

		if (GUILayout.Button(twitterTexture, "label", GUILayout.ExpandWidth(false)))
		{
			Application.OpenURL(twitterUrl);
		}

		if (GUILayout.Button(websiteTexture, "label", GUILayout.ExpandWidth(false)))
		{
			Application.OpenURL(websiteUrl);
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}

	void ShowDifficultySelector()
	{
		// With difficultySelectorWidth 158 the area starts 79 pixels left of screen center.
		GUILayout.BeginArea(new Rect((Screen.width / 2) - (difficultySelectorWidth / 2), optionsTop, difficultySelectorWidth, difficultySelectorHeight));
		GUILayout.BeginVertical();
		bool proceedToGame = false;
		GUILayout.Label("Select your difficulty:\n", "centeredMenuText");
		// Loops over every Difficulty value below Count, so DifficultyNames needs at least that
		// many entries, indexed by each enum value's integer.
		for (int i = 0; i < (int)DifficultySettings.Difficulty.Count; ++i)
		{
			if (GUILayout.Button(DifficultySettings.DifficultyNames[i]))
			{
				// The click only records the choice. The level load waits until after the loop and
				// the Back button, so it happens once.
				DifficultySettings.CurrentDifficulty = (DifficultySettings.Difficulty)i;
				proceedToGame = true;
			}
		}

		GUILayout.Label(string.Empty, "centeredMenuText");
		if (GUILayout.Button("Back"))
		{
			menuChoice = MenuChoice.MainMenu;
		}

		if (proceedToGame)
		{
			// WeaponSystem is reset before the main game level is requested, and the End calls
			// below still run in this pass, which keeps the layout balanced.
			WeaponSystem.Reset();
			Application.LoadLevel(Levels.mainGame);
		}

		GUILayout.EndVertical();
		GUILayout.EndArea();
	}

	void ShowHowToPlay(int width, int height)
	{
		GUILayout.BeginArea(new Rect((Screen.width / 2) - (width / 2), optionsTop, width, height));
		GUILayout.BeginVertical();
		GUILayout.Label("How to Play:\n", "centeredMenuText");
		if (MyUI.UnexpandedCenteredButton("Controls"))
		{
			menuChoice = MenuChoice.Controls;
		}
		if (MyUI.UnexpandedCenteredButton("Powerups"))
		{
			menuChoice = MenuChoice.Powerups;
		}

		GUILayout.Label(string.Empty);
		if (MyUI.UnexpandedCenteredButton("Back to Main Menu"))
		{
			menuChoice = MenuChoice.MainMenu;
		}
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}

	void ShowControls()
	{
		// Fixed 400 by 450 area, 200 pixels each side of center, independent of the inspector
		// sizes.
		GUILayout.BeginArea(new Rect((Screen.width / 2) - 200, optionsTop, 400, 450));
		GUILayout.BeginVertical();
		GUILayout.Label("Controls:\n", "centeredMenuText");
		GUILayout.Label("Arrow keys: Move your ship", "centeredMenuText");
		GUILayout.Label("W-A-S-D: Move your ship\n", "centeredMenuText");
		GUILayout.Label("Space bar: Fire your gun\n(Hold for continuous fire)\n", "centeredMenuText");
		GUILayout.Label("ESC or F1: Pause the game", "centeredMenuText");

		GUILayout.Label(string.Empty, "centeredMenuText");
		if (MyUI.UnexpandedCenteredButton("Back to How to Play"))
		{
			menuChoice = MenuChoice.HowToPlay;
		}

		if (MyUI.UnexpandedCenteredButton("Back to Main Menu"))
		{
			menuChoice = MenuChoice.MainMenu;
		}
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}

	void ShowPowerups(int width, int height)
	{
		// Activated on every pass while this screen shows, so the objects stay visible; only the
		// two back buttons below deactivate them.
		powerupParent.SetActive(true);
		// Both reference points are 13 pixels left of the text area's left edge.
		// ScreenToWorldPoint measures y up from the bottom, so Screen.height - 320 lies 320 pixels
		// below the top of the screen and Screen.height - 488 lies 488 pixels below it.
		Vector3 lastPowerup = MyUI.ScreenToWorldPoint(new Vector3((Screen.width / 2) - (width / 2) - 13, Screen.height - 320));
		Vector3 firstPowerup = MyUI.ScreenToWorldPoint(new Vector3((Screen.width / 2) - (width / 2) - 13, Screen.height - 488));

		powerupParent.transform.position = new Vector3(lastPowerup.x, lastPowerup.y, powerupParent.transform.position.z);
		// Recomputed every pass, so the positions follow the screen size. The three children sit
		// one, two and three thirds of the way from the parent's point to the lower point; the
		// points are 168 pixels apart, so the steps are 56 pixels. Children get z 0, while the
		// parent keeps its own z.
		obj2ndFromTop.transform.position = new Vector3(lastPowerup.x, lastPowerup.y + ((firstPowerup.y - lastPowerup.y) * 1 / 3), 0);
		obj3rdFromTop.transform.position = new Vector3(lastPowerup.x, lastPowerup.y + ((firstPowerup.y - lastPowerup.y) * 2 / 3), 0);
		obj4thFromTop.transform.position = new Vector3(lastPowerup.x, lastPowerup.y + ((firstPowerup.y - lastPowerup.y) * 3 / 3), 0);

		GUILayout.BeginArea(new Rect((Screen.width / 2) - (width / 2), optionsTop, width, height));
		GUILayout.BeginVertical();
		GUILayout.Label("Powerups:\n\n", "centeredMenuText");
		GUILayout.BeginHorizontal();
		// The five-space label leaves blank room at the start of each row, and FlexibleSpace keeps
		// the text pushed to the left.
		GUILayout.Label("     ");
		GUILayout.Label(" - Extra Life");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.Label(string.Empty);
		GUILayout.BeginHorizontal();
		GUILayout.Label("     ");
		GUILayout.Label(" - Upgrade Lasers");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();

		GUILayout.Label(string.Empty);
		GUILayout.BeginHorizontal();
		GUILayout.Label("     ");
		GUILayout.Label(" - Destroy All Visible Enemies");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.Label(string.Empty);
		GUILayout.BeginHorizontal();
		GUILayout.Label("     ");
		GUILayout.Label(" - Add a Helpful Drone");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.Label(string.Empty);

		// The flag lets either back button trigger one deactivation, done after both buttons are
		// drawn.
		bool hidePowerups = false;
		if (MyUI.UnexpandedCenteredButton("Back to How to Play"))
		{
			menuChoice = MenuChoice.HowToPlay;
			hidePowerups = true;
		}
		if (MyUI.UnexpandedCenteredButton("Back to Main Menu"))
		{
			menuChoice = MenuChoice.MainMenu;
			hidePowerups = true;
		}

		if (hidePowerups)
		{
			powerupParent.SetActive(false);
		}
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}

	void ShowHighScores()
	{
		// A true return from RenderHighScoreList sends the menu back to the main screen; "Back" is
		// the text passed for its button.
		if (HighScoreManager.singleton.RenderHighScoreList("Back", HighScoreVerticalAdjustment))
		{
			menuChoice = MenuChoice.MainMenu;
		}
	}

	void ShowAbout()
	{
		// These locals hide the areaWidth and areaHeight fields. The panel is centered both ways:
		// on a 768-pixel-high screen its top is 384 - 220 = 164, plus AboutVerticalAdjustment.
		int areaWidth = 500;
		int areaHeight = 440;

		GUILayout.BeginArea(new Rect((Screen.width / 2) - (areaWidth / 2), (Screen.height / 2) - (areaHeight / 2) + AboutVerticalAdjustment, areaWidth, areaHeight));
		GUILayout.BeginVertical();
		GUILayout.Label("Shoot Things and Get Points v 1.0\n\nThis game was made by one person in less than 31 days.\n\nFernwood Games is a game company founded in August 2013 by Alex Rivera.\n\nIf you're interested in what else is going on at Fernwood Games, you can:\n", "centeredMenuText");
		// customStyles is indexed by the integer value of Style.Heading, so defaultSkin must hold
		// at least that many custom styles.
		GUILayout.Label("Like us on Facebook:", defaultSkin.customStyles[(int)Style.Heading]);
		if (GUILayout.Button(facebookUrl, "url"))
		{
			Application.OpenURL(facebookUrl);
		}

		GUILayout.Label(string.Empty);
		GUILayout.Label("Follow us on Twitter:", defaultSkin.customStyles[(int)Style.Heading]);
		if (GUILayout.Button(twitterUrl, "url"))
		{
			Application.OpenURL(twitterUrl);
		}

		GUILayout.Label(string.Empty);
		GUILayout.Label("Check out our website:", defaultSkin.customStyles[(int)Style.Heading]);
		if (GUILayout.Button(websiteUrl, "url"))
		{
			Application.OpenURL(websiteUrl);
		}
		if (MyUI.UnexpandedCenteredButton("Back to main menu"))
		{
			menuChoice = MenuChoice.MainMenu;
		}
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}

	void ShowCredits()
	{
		// The Credits title sits above the scroll view, so only the entries below it scroll.
		GUILayout.BeginArea(new Rect((Screen.width / 2) - (creditsWidth / 2), (Screen.height / 2) - (creditsHeight / 2) + creditsVerticalAdjustment, creditsWidth, creditsHeight));
		GUILayout.Label("Credits:\n", "centeredMenuText");
		// The arguments false and true mean the horizontal bar is never forced and the vertical
		// bar is always shown.
		creditsScrollPosition = GUILayout.BeginScrollView(creditsScrollPosition, false, true);
		GUILayout.BeginVertical();

		GUILayout.Label(
			"I couldn't have made this game without access to a lot of free assets.  Every piece of art in this game, from the backgrounds to the sound effects to the music, was made by someone other than myself and given away for free.  So with many thanks, here is where all my art came from:\n"
			, "centeredMenuText");

		CreateCredit("Custom Boss Music by Aaron Fielding", "https://soundcloud.com/aaronfielding", true);
		CreateCredit("Custom Boss Music by Colin Harwood", "https://www.facebook.com/ColinHarwood", true);
		CreateCredit("Game Music Loops by Erik Dahlgren", "https://soundcloud.com/erikdahlgren", true);
		CreateCredit("Game Music by Tom Ashby", "http://tomashby.example", true);
		CreateCredit("Complete Asset Pack by Pieter Janssen", "http://pieterjanssen.example", true);
		CreateCredit("The Scoreoid Mega Game Assets Pack", "http://scoreoid.net", true);
		CreateCredit("Spaceship parts and spaceships from Orbitwright", "http://opengameart.org/users/orbitwright", true);
		CreateCredit("Blood Explosion by Kenji Morita", "http://www.kenjimorita.example/", true);
		CreateCredit("Color Edit to Look Like Explosion Copyright 2012 by pixelmoth", "http://opengameart.org/users/pixelmoth", true);
		CreateCredit("Commando Font by Neil Parker", "http://neilparker.example", true);
		CreateCredit("Furore Font by Ivan Sokolov", "http://www.ivansokolov.example/", true);
		CreateCredit("Orbitron Font Copyright (c) 2009, Paul Whitmore with Reserved Font Name Orbitron.", "http://paulwhitmore.example", "mailto:paul@paulwhitmore.example", true);
		// The last entry passes false, so no empty spacer follows it.
		CreateCredit("SIL Open Font License", "http://scripts.sil.org/OFL", false);

		GUILayout.EndVertical();
		GUILayout.EndScrollView();
		// The back button sits outside the scroll view, so it stays visible. The scroll offset is
		// cleared so reopening Credits starts at the top.
		if (MyUI.UnexpandedCenteredButton("Back to main menu"))
		{
			creditsScrollPosition = Vector2.zero;
			menuChoice = MenuChoice.MainMenu;
		}
		GUILayout.EndArea();
	}

	/// <summary>
	/// Two-link credit: the heading, then both links side by side in one horizontal row, then an
	/// optional blank spacer line.
	/// </summary>
	void CreateCredit(string headline, string url1, string url2, bool includeExtraLine)
	{
		GUILayout.Label(headline, defaultSkin.customStyles[(int)Style.Heading]);
		GUILayout.BeginHorizontal();
		MyUI.Url(url1);
		MyUI.Url(url2);
		GUILayout.EndHorizontal();

		if (includeExtraLine)
		{
			GUILayout.Label(string.Empty);
		}
	}

	/// <summary>
	/// One-link credit; includeExtraLine defaults to true, so calls that omit it get a spacer after
	/// the entry.
	/// </summary>
	void CreateCredit(string headline, string url, bool includeExtraLine = true)
	{
		GUILayout.Label(headline, defaultSkin.customStyles[(int)Style.Heading]);
		MyUI.Url(url);

		if (includeExtraLine)
		{
			GUILayout.Label(string.Empty);
		}
	}
}
