/*
 * Plays the multiplayer flow through the host the way a user would, by typing commands (wait,
 * click, tap, type, toggle, shoot, opponent and network commands) into a fresh GameSession and
 * checking the text that "show" prints, the host's answers and the log. Each test starts from a
 * launch past the tutorial, usually through Player, so the name form is skipped unless the test
 * wants it. One test reopens the first launch's PlayerPrefs file to check that what it saved
 * survives a restart. Photon's room state is read straight from its static getter through
 * GameSession.Call.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The multiplayer jobs, played through the host as a user would: against the computer and
/// against the Photon stand-in's opponent.
/// </summary>
public class MultiplayerTests
{
    /// <summary>A launch after the tutorial with a saved name and avatar.</summary>
    static GameSession Player(params (string, object)[] prefs)
    {
        // The name and avatar pairs come before the caller's, and GameSession saves pairs in
        // order, so a caller's pair with the same key is saved last and wins; AfterTutorial then
        // puts IsTutorialComplete ahead of all of them.
        return GameSession.AfterTutorial(new (string, object)[] { ("PlayerName", "Alice"), ("PlayerImageIndex", 2) }.Concat(prefs).ToArray());
    }

    static string Buttons(string shown)
    {
        // Takes the last "buttons:" line, so when a run holds several "show" outputs only the
        // newest screen counts; with no such line, Last throws and the test fails.
        return shown.Split('\n').Last(l => l.StartsWith("buttons:"));
    }

    static bool InRoom(GameSession game)
    {
        // get_inRoom is the compiled getter of the static inRoom property, found by name and
        // called with no arguments.
        return (bool)game.Call("PhotonNetwork", "get_inRoom");
    }

    /// <summary>Shoots each ball so that it scores, twice, 4 s apart: six baskets.</summary>
    static readonly string[] TwoSalvos = { "shoot Ball1 90 300", "shoot Ball2 0 300", "shoot Ball3 -90 300", "wait 4",
        "shoot Ball1 90 300", "shoot Ball2 0 300", "shoot Ball3 -90 300" };

    [Fact]
    public void NameAndAvatarFormEnablesSubmitOnlyWithBothAndSavesThem()
    {
        string prefs;
        using (var game = GameSession.AfterTutorial())
        {
            prefs = game.PrefsPath;
            string named = game.Run("wait 5", "click Play", "click Multiplayer", "type NameField Alice", "show");
            Assert.Contains("NameText: Alice", named);
            Assert.DoesNotContain("Submit", Buttons(named));
            // Choosing an avatar while a name is typed enables Submit; typing NameField with no
            // text then clears the name and Submit goes away again.
            Assert.Contains("Submit", Buttons(game.Run("toggle 3", "show")));
            Assert.DoesNotContain("Submit", Buttons(game.Run("type NameField", "show")));
            // The name is typed again because the previous step cleared it.
            string searching = game.Run("type NameField Alice", "click Submit", "show", "tap", "show");
            Assert.DoesNotContain("NameText", searching);
            Assert.Contains("state: LevelSelection", searching);
            Assert.Contains("PlayerName1: Alice", searching);
            Assert.Contains("Avatar1: [3]", searching);
        }
        // A restart on the same PlayerPrefs file, with no preferences added: the name, avatar and
        // finished tutorial all come from what the first launch saved.
        using (var again = new GameSession(prefs))
        {
            string searching = again.Run("wait 5", "click Play", "click Multiplayer", "tap", "show");
            Assert.Contains("PlayerName1: Alice", searching);
            Assert.Contains("Avatar1: [3]", searching);
        }
    }

    [Fact]
    public void AgainstTheComputerFiveTurnsEachThenTheResultAndAWin()
    {
        using var game = Player(("TotalWins", 4));
        game.Call("UnityEngine.Random", "InitState", 7);   // the computer's throws, the same each run
        string search = game.Run("wait 5", "click Play", "click Multiplayer", "tap", "show");
        Assert.Contains("SearchingText: Searching for player...", search);
        Assert.Contains("PlayerName1: Alice", search);
        // The computer opponent is expected 10.5 s after the search began.
        string found = game.Run("wait 10.5", "show");
        Assert.Contains("SearchingText: Opponent Found!!", found);
        Assert.Matches(new Regex(@"PlayerName2: \w+"), found);
        Assert.Matches(new Regex(@"Avatar2: \[[0-4]\]"), found);
        string banner = game.Run("wait 8", "show");
        Assert.DoesNotContain("SearchingText", banner);
        Assert.Contains("TurnName: [Your Turn]", banner);

        // Take(4) is the first salvo and its 4 s wait: three baskets of 10 make 30, with the turn
        // countdown between 4 and 7.
        string myTurn = game.Run(new[] { "wait 2" }.Concat(TwoSalvos.Take(4)).Append("show").ToArray());
        Assert.Matches(new Regex(@"TurnTime: [4-7]\r?\n"), myTurn);
        Assert.Contains("MultiScore:  30", myTurn);
        // The rest of the salvo ends the turn after 6 s more; a shot during the opponent's turn
        // finds no ball and the host answers with an error.
        string itsTurn = game.Run(TwoSalvos.Skip(4).Concat(new[] { "wait 6", "show", "shoot Ball2 0 300", "wait 13.7" }).ToArray());
        Assert.Contains("TurnName: [Opponent's Turn]", itsTurn);
        Assert.Contains("error: no active BounceMe Ball2", itsTurn);
        string over = "";
        // Rounds two to five: two salvos each, then 19.7 s that run out the player's turn and the
        // computer's.
        for (int round = 2; round <= 5; round++)
            over += game.Run(TwoSalvos.Append("wait 19.7").ToArray());
        over += game.Run("wait 1", "show");
        Assert.Contains("state: GameOver", over);
        foreach (var row in new[] { "PlayerTurn1: 60", "PlayerTurn2: 90", "PlayerTurn3: 60", "PlayerTurn4: 30", "PlayerTurn5: 40", "GameOverScore: 280" }) // past 200 points the hoop moves
            Assert.Contains(row, over);
        // On the game over screen BestScore holds the opponent's total.
        int opponent = int.Parse(Regex.Match(over, @"BestScore: (\d+)").Groups[1].Value);
        Assert.InRange(opponent, 10, 350);   // the computer scores, and less than the player here
        // The opponent's five turn rows must add up to its shown total.
        int rows = Regex.Matches(over, @"OpponentTurn[1-5]: (\d+)").Sum(m => int.Parse(m.Groups[1].Value));
        Assert.Contains("MultiOpponentScore:  " + rows, over);
        Assert.Contains("GameOverHeading: [You Win]", over);
        // The win raises the saved TotalWins from 4 to 5 and reports that value to the
        // leaderboard.
        Assert.Contains("TotalWins: 5", over);
        Assert.Contains("play games: score 5 reported to LEADERBOARD_TOTAL_WINS_ID", over);
    }

    [Fact]
    public void AgainstAPersonShotsPointsAndTurnsGoBothWaysAndALeaverLoses()
    {
        using (var game = Player())
        {
            // The opponent's room already exists when the search starts, so Bob joins at once and
            // his last number shows as avatar 4.
            string joined = game.Run("wait 5", "click Play", "click Multiplayer", "opponent room Bob 2 4", "tap", "wait 0.5", "show");
            Assert.Contains("PlayerName2: Bob", joined);
            Assert.Contains("Avatar2: [4]", joined);
            Assert.Contains("TurnName: [Opponent's Turn]", game.Run("wait 8.5", "show"));
            // Log lines are counted before the opponent's shot so that its one basket adds exactly
            // one more.
            int hits = Regex.Matches(game.Log, "SCORE INCREASE").Count;
            string theirs = game.Run("wait 2", "opponent shoot 0 300 1", "wait 3", "opponent score 10", "wait 0.1", "show");
            Assert.Equal(hits + 1, Regex.Matches(game.Log, "SCORE INCREASE").Count);
            Assert.Contains("MultiOpponentScore:  10", theirs);
            // The opponent ends its turn in the last 2.5 s of this device's countdown: that
            // countdown must not run on and end the player's new turn.
            Assert.Contains("TurnTime: 2", game.Run("wait 4", "show"));
            Assert.Contains("TurnName: [Your Turn]", game.Run("opponent turn", "wait 0.1", "show"));
            string mine = game.Run("wait 2.5", "shoot Ball2 0 300", "wait 4", "show");
            Assert.Contains("photon: sent ReceiveShot (0.0, 300.0) 1", mine);
            Assert.Contains("photon: sent ReceiveScore 10", mine);
            Assert.Contains("MultiScore:  10", mine);
            // The player's turn runs out within the 10 s and the turn is handed to the opponent.
            Assert.Contains("photon: sent ReceiveTurn", game.Run("wait 10"));
            // The opponent leaves during the player's turn: the countdown freezes at 9 and the
            // player wins by default.
            string left = game.Run("opponent leave", "wait 0.1", "show");
            Assert.Contains("TurnTime: 9", left);
            Assert.Contains("TurnTime: 9", game.Run("wait 3", "show"));   // stands behind the game over screen
            Assert.Contains("GameOverHeading: [You Win]", left);
            Assert.Contains("BestScoreLabel: Bob Score", left);
            Assert.Contains("BestScore: LEFT", left);
            Assert.Contains("TotalWins: 1", left);
        }
        using (var game = Player())
        {
            // This device makes the room itself and Carl joins 3 s later, so the player takes the
            // first turn.
            string joined = game.Run("wait 5", "click Play", "click Multiplayer", "tap", "wait 3", "opponent join Carl 1 0", "wait 0.1", "show");
            Assert.Contains("SearchingText: Opponent Found!!", joined);
            Assert.Contains("PlayerName2: Carl", joined);
            Assert.Contains("TurnName: [Your Turn]", game.Run("wait 9", "show"));
            Assert.Contains("photon: sent ReceiveShot", game.Run("wait 1.5", "shoot Ball2 0 300"));
        }
    }

    [Fact]
    public void ATieOrALossAfterFiveTurnsEachAddsNoWin()
    {
        // Each case gets its own launch: against the player's 10 points, an opponent's 10 ties and
        // 20 wins.
        foreach (var (points, heading) in new[] { (10, "[Match Tie]"), (20, "[You Lose]") })
        {
            using var game = Player(("TotalWins", 4));
            // The player scores a single basket in turn one and the opponent reports its points
            // and ends its turn.
            string played = game.Run("wait 5", "click Play", "click Multiplayer", "tap", "wait 3", "opponent join Carl 1 0",
                "wait 11", "shoot Ball2 0 300", "wait 12", "opponent score " + points, "opponent turn");
            // The player shoots nothing in rounds two to five, so the player's total stays 10.
            for (int turn = 2; turn <= 5; turn++)
                played += game.Run("wait 15.2", "opponent turn");
            played += game.Run("wait 0.1", "show");
            Assert.Contains("GameOverHeading: " + heading, played);
            Assert.Contains("GameOverScore: 10", played);
            Assert.Contains("BestScore: " + points, played);
            Assert.DoesNotContain("TotalWins", played);
            Assert.DoesNotContain("reported to LEADERBOARD_TOTAL_WINS_ID", played);
        }
    }

    [Fact]
    public void LeavingCancelSearchBackToQuitAndRestart()
    {
        using var game = Player();
        // The search is cancelled at 3 s, before the computer opponent would arrive at 10.5 s.
        string cancelled = game.Run("wait 5", "click Play", "click Multiplayer", "tap", "wait 3", "click CancelSearch", "show");
        Assert.Contains("state: LevelSelection", cancelled);
        Assert.DoesNotContain("SearchingText", cancelled);
        Assert.Contains("Multiplayer", Buttons(cancelled));
        Assert.False(InRoom(game));
        // No computer opponent turns up after the cancel.
        Assert.DoesNotContain("Opponent Found!!", game.Run("wait 10", "show"));

        // Bob leaves a game in progress; Restart then starts a new search, and with no room
        // waiting the computer is found.
        game.Run("opponent room Bob 0 1", "tap", "wait 12", "opponent leave", "wait 0.1");
        string again = game.Run("click Restart", "wait 0.1", "show");
        Assert.Contains("SearchingText: Searching for player...", again);
        Assert.DoesNotContain("GameOverHeading", again);
        string computer = game.Run("wait 10.5", "show");
        Assert.Contains("SearchingText: Opponent Found!!", computer);
        Assert.DoesNotContain("PlayerName2: Bob", computer);

        // BackToQuit asks before leaving; Yes goes back to the main menu and out of the room.
        Assert.Contains("PopUpMessage: Are you sure you want to leave this game ?", game.Run("click BackToQuit", "show"));
        string home = game.Run("click PopUpYes", "wait 0.1", "show");
        Assert.Contains("state: MainMenu", home);
        Assert.Contains("buttons: Play", home);
        Assert.False(InRoom(game));
    }

    [Fact]
    public void OfflineSearchAsksToRetryUntilTheNetworkIsBack()
    {
        using var game = Player();
        string asked = game.Run("wait 5", "click Play", "click Multiplayer", "network off", "tap", "wait 0.1", "show");
        Assert.Contains("PopUpMessage: No internet connection", asked);
        Assert.Contains("PopUpYes: [Retry]", asked);
        // Retry while still offline closes the popup, but it comes back within a second.
        Assert.DoesNotContain("PopUpMessage", game.Run("click PopUpYes", "show"));
        Assert.Contains("PopUpMessage: No internet connection", game.Run("wait 1", "show"));
        // Once the network is back, Retry starts the search.
        string search = game.Run("network on", "click PopUpYes", "wait 0.1", "show");
        Assert.Contains("state: SearchingScreen", search);
        Assert.Contains("SearchingText: Searching for player...", search);
        Assert.DoesNotContain("PopUpMessage", search);
        Assert.Contains("SearchingText: Opponent Found!!", game.Run("wait 10.5", "show"));
    }
}
