/*
 * Keeps one HighScoreList per difficulty, filled from PlayerPrefs when the shared instance wakes
 * and rewritten whole for a difficulty each time a score is added to it. AddHighScore files a new
 * score under the current difficulty in descending order and trims the list to the maximum.
 * RenderHighScoreList draws one difficulty's list with immediate-mode GUI each frame and offers
 * tabs to switch lists. The shown difficulty carries over between frames until the back button
 * clears it. The singleton getter creates the instance through CreateInstance, which runs Awake,
 * so every list is loaded before first use.
 */
using UnityEngine;

// One list of the best ten scores a difficulty, kept in PlayerPrefs.
public class HighScoreManager : ScriptableObject
{
	public const int maxScores = 10;
	private const string keyLastHighScoreName = "lastHighScoreName";

	private int areaWidth = 400;
	private int areaHeight = 500;

	/// <summary>
	/// One slot for each real difficulty; Count is the end marker of the enum and gets no slot.
	/// </summary>
	private HighScoreList[] lists = new HighScoreList[(int)DifficultySettings.Difficulty.Count];
	/// <summary>
	/// A value of -1 means no tab has been chosen yet, so the next render starts at the current
	/// difficulty.
	/// </summary>
	private int shownDifficulty = -1;

	private void Awake()
	{
		for (int i = 0; i < lists.Length; i++)
		{
			lists[i] = LoadFromPreferences(i);
		}
	}

	private static HighScoreManager _instance = null;

	public static HighScoreManager singleton
	{
		get
		{
			if (_instance == null)
			{
				_instance = ScriptableObject.CreateInstance<HighScoreManager>();
			}
			return _instance;
		}
	}

	public static string lastHighScoreName
	{
		get
		{
			return PlayerPrefs.GetString(keyLastHighScoreName, "My Name");
		}
	}

	private static int CurrentDifficultyIndex()
	{
		DifficultySettings.Difficulty difficulty = DifficultySettings.CurrentDifficulty;
		// Count is not a playable difficulty, so it falls back to Normal's list, which keeps the
		// index inside lists.
		return (int)(difficulty == DifficultySettings.Difficulty.Count ? DifficultySettings.Difficulty.Normal : difficulty);
	}

	private static string Key(int difficulty, int rank)
	{
		// For example, difficulty 2 and rank 0 give "highScore2_0_", and the field name is
		// appended to that.
		return "highScore" + difficulty + "_" + rank + "_";
	}

	private static HighScoreList LoadFromPreferences(int difficulty)
	{
		HighScoreList list = new HighScoreList();
		list.difficulty = difficulty;
		list.platform = PlatformEnum.Standalone.ToString();
		// A missing count reads as 0, which gives an empty list.
		int count = PlayerPrefs.GetInt("highScoreCount" + difficulty, 0);
		for (int i = 0; i < count; i++)
		{
			HighScore score = new HighScore();
			score.Name = PlayerPrefs.GetString(Key(difficulty, i) + "name");
			// PlayerPrefs has no long type, so the score is kept as text; text that is not a
			// number makes long.Parse throw.
			score.Score = long.Parse(PlayerPrefs.GetString(Key(difficulty, i) + "score", "0"));
			score.WavesCompleted = PlayerPrefs.GetInt(Key(difficulty, i) + "waves");
			score.Platform = PlatformEnum.Standalone;
			list.scores.Add(score);
		}
		return list;
	}

	private static void SaveToPreferences(HighScoreList list)
	{
		// The count bounds the next load, so keys for higher ranks that are still in the file are
		// never read.
		PlayerPrefs.SetInt("highScoreCount" + list.difficulty, list.scores.Count);
		for (int i = 0; i < list.scores.Count; i++)
		{
			PlayerPrefs.SetString(Key(list.difficulty, i) + "name", list.scores[i].Name);
			PlayerPrefs.SetString(Key(list.difficulty, i) + "score", list.scores[i].Score.ToString());
			PlayerPrefs.SetInt(Key(list.difficulty, i) + "waves", list.scores[i].WavesCompleted);
		}
		PlayerPrefs.Save();
	}

	public void AddHighScore(string name, long score, int wavesCompleted)
	{
		PlayerPrefs.SetString(keyLastHighScoreName, name);

		HighScore highScore = new HighScore();
		highScore.Name = name;
		highScore.Score = score;
		highScore.WavesCompleted = wavesCompleted;
		highScore.Platform = PlatformEnum.Standalone;

		HighScoreList list = lists[CurrentDifficultyIndex()];
		// The list takes the index of the first strictly lower score, so a tie goes after the
		// equal scores. For example, with 900, 500, 500 a new 500 finds nothing lower, gives -1
		// and is appended at index 3.
		int rank = list.scores.FindIndex(s => s.Score < score);
		list.scores.Insert(rank < 0 ? list.scores.Count : rank, highScore);
		if (list.scores.Count > maxScores)
		{
			// One insert can only put the list one over the limit, so removing the entry at index
			// maxScores restores it. That entry may be the new score.
			list.scores.RemoveAt(maxScores);
		}
		SaveToPreferences(list);
	}

	// Returns true when the back button is clicked.
	public bool RenderHighScoreList(string backButtonText, int verticalAdjustment)
	{
		if (shownDifficulty < 0)
		{
			shownDifficulty = CurrentDifficultyIndex();
		}
		// The list is taken before the tabs are drawn, so a tab click shows its list from the next
		// frame on.
		HighScoreList list = lists[shownDifficulty];

		GUILayout.BeginArea(new Rect((Screen.width / 2) - (areaWidth / 2), (Screen.height / 2) - (areaHeight / 2) + verticalAdjustment, areaWidth, areaHeight));
		GUILayout.BeginVertical();
		GUILayout.Label("High Scores (" + DifficultySettings.DifficultyNames[shownDifficulty] + "):\n", "centeredMenuText");
		GUILayout.BeginHorizontal();
		for (int i = 0; i < lists.Length; i++)
		{
			if (GUILayout.Button(DifficultySettings.DifficultyNames[i]))
			{
				shownDifficulty = i;
			}
		}
		GUILayout.EndHorizontal();

		for (int i = 0; i < list.scores.Count; i++)
		{
			GUILayout.BeginHorizontal();
			GUILayout.Label((i + 1) + ".");
			GUILayout.Label(list.scores[i].Name);
			GUILayout.FlexibleSpace();
			GUILayout.Label(string.Format("{0:N0}", list.scores[i].Score));
			GUILayout.Label("Waves: " + list.scores[i].WavesCompleted);
			GUILayout.EndHorizontal();
		}

		GUILayout.Label(string.Empty);
		bool goBack = MyUI.UnexpandedCenteredButton(backButtonText);
		if (goBack)
		{
			// Cleared so the screen opens on the current difficulty the next time.
			shownDifficulty = -1;
		}
		GUILayout.EndVertical();
		GUILayout.EndArea();
		return goBack;
	}
}
