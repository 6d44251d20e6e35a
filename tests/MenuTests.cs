/*
 * Runs the menu screens through the harness's simulated engine and checks the screen text, the
 * opened addresses, the saved options and the recorded errors. Several tests call Restart partway
 * through. Restart keeps the same PlayerPrefs file, so what a test reads afterwards must come from
 * that file. The tests cover the scripted command loop, walking through the menus, options,
 * difficulty multipliers, name entry at game over, and the high-score tables.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Harness
{
	[Fact]
	public void TheStartShowsTheMenuTakesCommandsAndExitQuits()
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		// The last command comes after Exit, and the test checks that the difficulty screen never
		// appears, so input stops being read once Exit quits.
		Console.SetIn(new StringReader("click Options\nclick Nothing\nclick Back\nclick Exit\nclick New Game\n"));
		Console.SetOut(output);
		try
		{
			Program.Main();
		}
		finally
		{
			// Standard output is restored even if Main throws, so later tests do not write into
			// this StringWriter.
			Console.SetOut(console);
		}
		string text = output.ToString();
		Assert.StartsWith("==== level MainMenu ====", text);
		Assert.Contains("[New Game]", text);
		Assert.Contains("<slider 1: 1.00>", text);
		Assert.Contains("nothing on screen to click: Nothing", text);
		Assert.DoesNotContain("Select your difficulty", text);
		Assert.EndsWith("bye" + Environment.NewLine, text);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void EveryMainMenuScreenOpensAndGoesBack()
	{
		// Entries come in pairs: the text to click, then the text that must be on screen
		// afterwards.
		string[] walk =
		{
			"How to Play", "How to Play:", "Controls", "ESC or F1: Pause the game", "Back to How to Play", "How to Play:",
			"Powerups", "- Add a Helpful Drone", "Back to How to Play", "[Controls]", "Powerups", "- Extra Life", "Back to Main Menu", "[New Game]",
			"About", "Alex Rivera", "Back to main menu", "[New Game]", "Credits", "SIL Open Font License", "Back to main menu", "[New Game]",
			"High Scores", "High Scores (", "Back", "[New Game]", "New Game", "Select your difficulty:", "Back", "[New Game]",
			"Options", "Music Volume", "Back", "[New Game]",
		};
		for (int i = 0; i < walk.Length; i += 2)
		{
			Click(walk[i]);
			Assert.Contains(walk[i + 1], Screen);
			Engine.Frame();
			// the powerup pictures show beside their names only
			Assert.Equal(Screen.Contains("Powerups:"), Engine.Look().Any(seen => seen.StartsWith("Drone")));
		}
	}

	[Fact]
	public void LinksOpenTheirAddresses()
	{
		// The three social links are on both the main menu and the About page, so each address is
		// expected twice, in click order.
		Click("facebook", "twitter", "website", "About", MainMenu.facebookUrl, MainMenu.twitterUrl, MainMenu.websiteUrl, "Back to main menu", "Credits", "mailto:paul@paulwhitmore.example");
		Assert.Equal(new[] { MainMenu.facebookUrl, MainMenu.twitterUrl, MainMenu.websiteUrl, MainMenu.facebookUrl, MainMenu.twitterUrl, MainMenu.websiteUrl, "mailto:paul@paulwhitmore.example" }, Engine.openedUrls);
	}

	[Fact]
	public void OptionsReachTheAudioAndAreReadBackOnTheNextStart()
	{
		Click("Options");
		Assert.True(Engine.Slide(1, 0.25f));
		Click("Enable Sound Fx (F6)");
		Assert.Contains("<slider 2: 0.00>", Screen);
		// With sound effects off, the second slider shows 0.00 and refuses to move.
		Assert.False(Engine.Slide(2, 0.5f));
		Click("Back");

		// Engine state is reset but the prefs file is kept, so these values are read back from
		// disk.
		Restart();
		Assert.Equal(0.25f, GlobalOptions.singleton.musicVolume);
		Assert.False(GlobalOptions.singleton.enableSound);
		NewGame();
		Engine.Frame();
		Assert.Equal(0.25f, GameObject.FindGameObjectWithTag("MusicController").GetComponent<BossMusicManager>().normalGameMusic[0].volume);
		// With sound effects disabled, the ship's audio starts at volume 0.
		Assert.Equal(0f, Ship.audio.volume);
	}

	[Fact]
	public void EachDifficultySetsItsMultipliersAndANewGameResetsTheLasers()
	{
		// Count is an end marker and not a difficulty, so setting it throws.
		Assert.Throws<Exception>(() => DifficultySettings.CurrentDifficulty = DifficultySettings.Difficulty.Count);
		// Rows follow DifficultyNames order. The columns are the player damage, enemy damage,
		// powerup drop rate and multiplier cooldown.
		float[,] expected = { { 1.25f, 1f, 2f, 4f }, { 1f, 1f, 1f, 3f }, { 0.75f, 1.4f, 1f, 2f }, { 0.5f, 2f, 0.75f, 2f } };
		for (int i = 0; i < 4; i++)
		{
			Restart();
			NewGame(DifficultySettings.DifficultyNames[i]);
			Assert.Equal(new[] { expected[i, 0], expected[i, 1], expected[i, 2], expected[i, 3] },
				new[] { DifficultySettings.PlayerDamageMultiplier, DifficultySettings.EnemyDamageMultiplier, DifficultySettings.PowerupDropRateMultiplier, DifficultySettings.ScoreMultiplierCooldown });
		}

		for (int i = 0; i < 4; i++) Ship.GetComponent<WeaponSystem>().ImproveWeapons();
		Ship.SendMessage("Die", true);
		Engine.Run(3);
		Assert.Equal(3u, Ship.GetComponent<WeaponSystem>().laserLevel);
		// After 4 upgrades and a lost ship that game had level 3; a new game starts at level 1
		// again.
		Restart();
		NewGame();
		Assert.Equal(1u, Ship.GetComponent<WeaponSystem>().laserLevel);
	}

	[Fact]
	public void GameOverShowsTheScoreAndSubmitsANameOfElevenCharactersAtMost()
	{
		GameState state = NewGame();
		state.AddToScore(1234);
		// The game starts with three lives, so three losses end it.
		for (int i = 0; i < 3; i++) state.PlayerLostLife();
		Engine.Run(2);
		Assert.Equal(Levels.gameOver, Engine.loadedLevel);
		Assert.Contains(string.Format("Score: {0:N0}", 1234), Screen);
		Assert.Contains("Waves completed: 0", Screen);
		// The name field starts with the default last name, because nothing has been submitted
		// yet.
		Assert.Contains("[My Name|]", Screen);
		Assert.True(Engine.Type("Maverick the Bold"));
		Click("Submit Score");
		// "Maverick the Bold" is cut to its first eleven characters, "Maverick th".
		Assert.Matches(@"1\.  Maverick th  \S+  Waves: 0", Screen);
		Click("Return to main menu");
		Assert.Equal(Levels.mainMenu, Engine.loadedLevel);

		Restart();
		NewGame().PlayerLostLife();
		for (int i = 0; i < 2; i++) GameState.GetInstance().PlayerLostLife();
		Engine.Run(2);
		// The next game over offers the last submitted name, read through PlayerPrefs.
		Assert.Contains("[Maverick th|]", Screen);
	}

	[Fact]
	public void HighScoresKeepTheBestTenOfEachDifficultyAcrossStarts()
	{
		DifficultySettings.CurrentDifficulty = DifficultySettings.Difficulty.Hard;
		// Twelve scores go to Hard, so only P12 down to P3 stay in the list.
		foreach (int score in new[] { 5, 12, 1, 8, 3, 11, 7, 2, 10, 4, 9, 6 }) HighScoreManager.singleton.AddHighScore("P" + score, score * 100, score);
		Restart();
		Click("High Scores");
		string[] rows = Engine.screen.Where(line => line.Length > 0 && char.IsDigit(line[0])).ToArray();
		// The rows are expected as "1.  P12  " down to "10.  P3  ".
		Assert.Equal(Enumerable.Range(0, 10).Select(i => (i + 1) + ".  P" + (12 - i) + "  "), rows.Select(row => row.Substring(0, row.IndexOf("  ", row.IndexOf("P")) + 2)));
		Click("Easy");
		Assert.Contains("High Scores (Easy):", Screen);
		Assert.DoesNotContain(Engine.screen, line => line.Length > 0 && char.IsDigit(line[0]));
		// Back clears the chosen tab, so reopening the screen shows the current difficulty, Hard.
		Click("Back", "High Scores");
		Assert.Contains("High Scores (Hard):", Screen);
	}

	[Fact]
	public void APartMissingWhatItNeedsIsRefusedWithItsMessage()
	{
		GameObject broken = new GameObject("Broken");
		broken.AddComponent<AudioBehavior>();
		broken.AddComponent<DroneSystem>();
		Assert.Contains(Engine.errors, e => e.Contains("No audio sources for this AudioBehavior to manage."));
		Assert.Contains(Engine.errors, e => e.Contains("Drone prefab can't be null."));
		// Dispose requires an empty error list, so the errors this test expects are cleared here.
		Engine.errors.Clear();
	}
}
