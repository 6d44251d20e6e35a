/// <summary>
/// The names the game's three levels are registered and loaded by.
/// </summary>
public static class Levels
{
	public const string mainMenu = "MainMenu";
	public const string mainGame = "MainGame";
	public const string gameOver = "GameOver";
}
