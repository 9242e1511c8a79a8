using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The single-player jobs, played through the host as a user would.
/// </summary>
public class SinglePlayerTests
{
    [Fact]
    public void TimeTrialCountsDownToGameOverAndKeepsTheBestScore()
    {
        string prefs;
        using (var game = GameSession.AfterTutorial())
        {
            prefs = game.PrefsPath;
            string start = game.Run("wait 5", "click Play", "click TimeTrial", "tap", "show");
            Assert.Contains("You got 40 seconds!", start);
            Assert.Contains("SingleTimeOrLives: 40", start);
            string played = game.Run("click PopUpYes", "shoot Ball2 0 300", "wait 4", "wait 10", "show");
            Assert.Contains("SingleScore:  10", played);
            Assert.Matches(new Regex("SingleTimeOrLives: 2[4-6]"), played);
            string over = game.Run("wait 30", "show");
            Assert.Contains("state: GameOver", over);
            Assert.Contains("BestScore: 10", over);
            Assert.Contains("NewHighScore: [New High Score]", over);
        }
        using (var again = new GameSession(prefs))
        {
            string second = again.Run("wait 5", "click Play", "click TimeTrial", "tap", "show");
            Assert.DoesNotContain("You got 40 seconds!", second);
            Assert.Contains("state: GameOver", again.Run("wait 45", "show"));
            Assert.Contains("BestScore: 10", again.Run("show"));
        }
    }
}
