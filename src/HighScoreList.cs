/*
 * Holds high scores for one platform and difficulty, with difficulty starting at -1.
 */
using System.Collections.Generic;

public class HighScoreList
{
	public List<HighScore> scores { get; private set; }
	public string platform = string.Empty;
	public int difficulty = -1;

	public HighScoreList()
	{
		scores = new List<HighScore>();
	}
}
