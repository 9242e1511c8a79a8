/*
 * Static helpers around the Google Play Games plugin and Unity's Social API. EnableLeaderboard
 * activates the platform and starts sign-in. The score, achievement and UI calls first check that
 * the local user is authenticated; if not, they only start Authenticate.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class Leaderboard
{
    static long winCount;
    
  
    [DllImport("__Internal", EntryPoint="_ReportAchievement")]
    static extern void _ReportAchievement(string achievementID, float progress);

    public static void EnableLeaderboard()
    {
        Debug.Log("PLayPlatform Enabled");

        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        Debug.Log("PLaPlatform DebugEnabled");
        // Activate must run before Authenticate so that Social.localUser goes through the Play
        // Games platform.
        GooglePlayGames.PlayGamesPlatform.Activate();
        Debug.Log("PLayPlatform Activate");

        Authenticate();

    }

    public static void Authenticate()
    {
        // Sign-in is skipped when already authenticated; the callback's result is not used.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate(success => {
                if (success)
                {
                }
            });
        }
    }

    public static void SubmitScore(long score, string leaderboardID)
    {
        if (Social.localUser.authenticated)
        {
            // The score is sent only when signed in; otherwise the call starts sign-in and this
            // score is not reported.
            GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(score, leaderboardID, (bool success) => {
            });
        }
        else
            Authenticate();
    }

    /// <summary>
    /// The default null ID is passed straight through to the plugin.
    /// </summary>
    public static void ShowLeaderBoardByID(string LeaderboardID = null)
    {
        if (Social.localUser.authenticated)
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(LeaderboardID);
        else
            Authenticate();
    }

    public static void LoadWinScoreFromServer()
    {
        string leaderboardID = "com.frimustechnologies.freeshots3d.wins";
        // Creates a leaderboard handle for the fixed wins ID and requests its scores; the callback
        // ignores the result.
        var LB = Social.CreateLeaderboard();
        LB.id = leaderboardID;
        LB.LoadScores(ok =>
        {
        });
    }

    public static void Achievementunlock(string achievementID, double progress)
    {
        if (Social.localUser.authenticated)
        {

            GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress(achievementID, progress, (bool success)=>{
            });
        }
        else
            Authenticate();
    }

    public static void ShowAchievementUI()
    {
        if (Social.localUser.authenticated)
            GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
        else
            Authenticate();
    }
}
