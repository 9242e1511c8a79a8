/*
 * Keeps the best score per game mode in PlayerPrefs, keyed by mode name. Any mode other than
 * ARCADE reads and writes the TIME_TRIAL entry, and a missing entry reads as 0.
 */
using UnityEngine;

public class ScoreManager
{
    private static int Score = 0;

    
    public static int BestScore
    {
        get
        {
			return GetBestScore();
        }
        set
        {
			SetBestScore(value);
        }
    }
    /// <summary>
    /// The key follows GameManager.CurrentGameType at call time, so the mode must already be set
    /// when a score is saved.
    /// </summary>
    private static void SetBestScore(int value)
    {
		switch (GameManager.CurrentGameType)
		{
			case GameType.TIME_TRIAL:
				PlayerPrefs.SetInt("TIME_TRIAL", value);
				break;
			case GameType.ARCADE:
				PlayerPrefs.SetInt("ARCADE", value);
				break;
            default:
			    PlayerPrefs.SetInt("TIME_TRIAL", value);
				break;
		}
    }
    
	private static int GetBestScore()
    {
		switch (GameManager.CurrentGameType)
		{
			case GameType.TIME_TRIAL:
				return PlayerPrefs.GetInt("TIME_TRIAL", 0);
			case GameType.ARCADE:
				return PlayerPrefs.GetInt("ARCADE", 0);
            default:
				return PlayerPrefs.GetInt("TIME_TRIAL", 0);
		}
    }

}
