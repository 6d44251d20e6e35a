/*
 * Holds the current difficulty as static state. Setting it copies that level's tuning multipliers
 * into static properties that other code reads. Count marks the unset state: it is the initial
 * value and cannot be assigned. Until a real level is set, the multipliers keep their default of
 * zero.
 */
using UnityEngine;

public class DifficultySettings : ScriptableObject {

    public enum Difficulty
    {
        Easy,
        Normal,
        Hard,
        Insane,
        Count
    };

    /// <summary>
    /// These are indexed by the enum's integer value, so their order must match Difficulty.
    /// </summary>
    public static string[] DifficultyNames = new string[] { 
        "Easy",
        "Normal",
        "Hard",
        "Bats&*t Insane",
        "Count (but you shouldn't see this)"
    };
    
    static Difficulty _currentDifficulty = Difficulty.Count;
    public static Difficulty CurrentDifficulty
    {
        get
        {
            return _currentDifficulty;
        }
        set
        {
            // Setting the same level again still reruns SwitchDifficulty, which rewrites the same
            // values.
            if (value != Difficulty.Count)
            {
                _currentDifficulty = value;
                SwitchDifficulty(_currentDifficulty);
            }
            else
            {
                throw new System.Exception("Difficulty cannot be set to Count.");
            }
        }
    }

    public static string CurrentDifficultyName
    {
        get
        {
            // Before any level is set, this returns the Count entry at index 4.
            return DifficultyNames[(int)_currentDifficulty];
        }
    }

    public static float PlayerDamageMultiplier { get; private set; }
    /// <summary>
    /// Scales enemy shot damage before the int cast; on Insane, a 25-damage shot deals (int)(25 ×
    /// 2.00) = 50.
    /// </summary>
    public static float EnemyDamageMultiplier { get; private set; }
    public static float PowerupDropRateMultiplier { get; private set; }
    public static float ScoreMultiplierCooldown { get; private set; }

    private static void SwitchDifficulty(Difficulty newDifficulty)
    {
        switch (newDifficulty)
        {
            case Difficulty.Easy:
                PlayerDamageMultiplier = 1.25f;
                EnemyDamageMultiplier = 1.00f;
                PowerupDropRateMultiplier = 2.00f;
                ScoreMultiplierCooldown = 4f;
                break;
            case Difficulty.Normal:
                PlayerDamageMultiplier = 1.00f;
                EnemyDamageMultiplier = 1.00f;
                PowerupDropRateMultiplier = 1.00f;
                ScoreMultiplierCooldown = 3f;
                break;
            case Difficulty.Hard:
                PlayerDamageMultiplier = 0.75f;
                EnemyDamageMultiplier = 1.40f;
                PowerupDropRateMultiplier = 1.00f;
                ScoreMultiplierCooldown = 2f;
                break;
            case Difficulty.Insane:
                PlayerDamageMultiplier = 0.50f;
                EnemyDamageMultiplier = 2.00f;
                PowerupDropRateMultiplier = 0.75f;
                ScoreMultiplierCooldown = 2f;
                break;
        }
    }
}
