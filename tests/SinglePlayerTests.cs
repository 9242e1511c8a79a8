/*
 * Plays the single-player flows through GameSession commands: the tutorial, the main menu, the
 * arena carousel and unlocking, time trial, arcade, fire and dunks, pause, and small scene
 * components. Tests chain commands and check the text printed by show. Expect takes one snapshot,
 * asserts on it and returns it; Instants samples several moments a fixed step apart. Where the
 * printed text is not enough, Part finds scene objects by reflection on the engine assembly the
 * session loaded and reads their transforms, colours and components, and Static reads or writes
 * engine statics such as Screen fields. Persistence is checked by opening a second session on the
 * same prefs file.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The single-player jobs, played through the host as a user would.
/// </summary>
public class SinglePlayerTests
{
    /// <summary>
    /// Hit is the shot the score checks below treat as a basket, and Miss is the one that costs a
    /// life or breaks a streak.
    /// </summary>
    const string Hit = "shoot Ball2 0 300", Miss = "shoot Ball2 200 300";

    [Fact]
    public void TutorialLeadsStepByStepToTheMainMenuOnlyOnce()
    {
        string prefs;
        using (var game = new GameSession())
        {
            prefs = game.PrefsPath;
            Assert.Contains("PopUpMessage: Swipe to throw the ball into the basket", game.Run("show"));
            // Three baskets in a row move the tutorial on to the fire message.
            Expect(game, "Three straight shots will inflame the ball", "click PopUpYes", Hit, "wait 4", Hit, "wait 4", Hit, "wait 4");
            // The next hit is the dunk step, which brings SingleDunks to 1.
            string dunk = Expect(game, "PopUpMessage: Dunks can be used to unlock different arenas", "click PopUpYes", Hit, "wait 4");
            Assert.Contains("SingleDunks: 1", dunk);
            Expect(game, "PopUpMessage: Use multiple balls to earn dunks quickly", "click PopUpYes", "wait 1");
            Expect(game, "PopUpMessage: Throw this ball into the basket.", "click PopUpYes", "wait 1");
            // The ball steps use Ball1 and Ball3 with their own shot values. Each accepted shot
            // moves on to the next popup.
            Expect(game, "PopUpMessage: Throw this ball into the basket.", "click PopUpYes", "shoot Ball1 90 300", "wait 4");
            Expect(game, "PopUpMessage: Well Done! You are good to go.", "click PopUpYes", "shoot Ball3 -90 300", "wait 4");
            // Closing the last popup leaves the tutorial; after the wait, the main menu is
            // showing.
            string menu = Expect(game, "state: MainMenu", "click PopUpYes", "wait 5");
            Assert.Contains("DunksOnMenu: 0", menu); // tutorial dunks are not saved
            Assert.Contains("buttons: Play, MoreGames", menu);
        }
        // A relaunch on the same prefs goes straight to the menu with no tutorial popup.
        using (var again = new GameSession(prefs))
        {
            string start = Expect(again, "state: MainMenu", "wait 5");
            Assert.DoesNotContain("PopUpMessage", start);
        }
    }

    [Fact]
    public void TutorialMissRestartsTheStreakAndTheThirdMissOnABallStepOffersTheSkip()
    {
        using var game = new GameSession();
        // A miss after a hit restarts the three-shot streak. That is why the next two hits bring
        // no message and the third one does.
        Expect(game, "PopUpMessage: Swipe along the arrow to shoot the ball", "click PopUpYes", Hit, "wait 4", Miss, "wait 4");
        Assert.DoesNotContain("PopUpMessage", game.Run("click PopUpYes", Hit, "wait 4", Hit, "wait 4", "show"));
        Expect(game, "Three straight shots will inflame the ball", Hit, "wait 4");
        // Clicks through the dunk and multi-ball popups to reach the first ball step.
        game.Run("click PopUpYes", Hit, "wait 4", "click PopUpYes", "wait 1", "click PopUpYes", "wait 1", "click PopUpYes");
        // Each failed shot on the ball step repeats the arrow hint. Only the third failure adds
        // the SkipTutorial button next to PopUpYes.
        Expect(game, "PopUpMessage: Swipe along the arrow", "shoot Ball1 0 300", "wait 4");
        Assert.DoesNotContain("SkipTutorial", Expect(game, "PopUpMessage: Swipe along the arrow", "click PopUpYes", "shoot Ball1 0 300", "wait 4"));
        string third = Expect(game, "PopUpMessage: You can skip the tutorial", "click PopUpYes", "shoot Ball1 0 300", "wait 4");
        Assert.Contains("buttons: PopUpYes, SkipTutorial", third);
        string home = Expect(game, "state: MainMenu", "click SkipTutorial", "wait 5");
        Assert.DoesNotContain("PopUpMessage", home); // marked done: the reload does not start it again
    }

    [Fact]
    public void MainMenuPlayAndBackShowTheSavedDunks()
    {
        // The saved total of 17 must show both on the menu and on the level screen.
        using var game = GameSession.AfterTutorial(("TotalDunks", 17));
        Assert.Contains("DunksOnMenu: 17", Expect(game, "state: MainMenu", "wait 5"));
        string levels = Expect(game, "state: LevelSelection", "click Play");
        Assert.Contains("DunksOnLevelSelection: 17", levels);
        Assert.Contains("buttons: Back, Arcade, TimeTrial, Multiplayer", levels);
        string back = Expect(game, "state: MainMenu", "click Back");
        Assert.Contains("DunksOnMenu: 17", back);
        // Going Back hides the level screen's dunk counter.
        Assert.DoesNotContain("DunksOnLevelSelection", back);
    }

    [Fact]
    public void ArenaCarouselTurnsByStepsNamesTheArenaAndShowsItsLock()
    {
        using var game = GameSession.AfterTutorial();
        // Arena1 has no WatchVideo button, but the locked Arena2 does.
        string one = Expect(game, "ArenaName: Arena1", "wait 5", "click Play");
        Assert.DoesNotContain("WatchVideo", one);
        Assert.Contains("WatchVideo", Expect(game, "ArenaName: Arena2", "swipe left", "wait 2"));
        // The carousel has five arenas, so each step turns Machines by 360 / 5 = 72 degrees. One
        // left swipe gives 72, and one right swipe from Arena1 wraps to Arena5 at 4 × 72 = 288.
        Assert.Equal(72f, Angle(game), 1);
        var engine = ((object)Part(game, "Canvas")).GetType().Assembly;
        // The drag is built by hand from PointerEventData instances created in the engine
        // assembly, with the end point at (300, 300). It is sent straight to ArenaArea's
        // SwipeManager, bypassing the host's swipe command.
        dynamic area = Part(game, "ArenaArea", "SwipeManager"), from = engine.CreateInstance("UnityEngine.EventSystems.PointerEventData"), to = engine.CreateInstance("UnityEngine.EventSystems.PointerEventData");
        to.position = (dynamic)System.Activator.CreateInstance(engine.GetType("UnityEngine.Vector2"), 300f, 300f);
        area.OnBeginDrag(from);
        area.OnEndDrag(to);
        Expect(game, "ArenaName: Arena2", "wait 2"); // a diagonal drag turns nothing
        Expect(game, "ArenaName: Arena3", "click ArenaRight", "wait 2");
        // GameObject.Find returns only active objects. The spotlight is found on Arena1 but not on
        // Arena3.
        Assert.Null(Part(game, "Spotlight"));
        string round = Expect(game, "ArenaName: Arena1", "click ArenaRight", "wait 2", "click ArenaRight", "wait 2", "click ArenaRight", "wait 2");
        Assert.DoesNotContain("WatchVideo", round);
        Assert.NotNull(Part(game, "Spotlight"));
        Assert.Contains("Arena5Lock: [Lock]", Expect(game, "ArenaName: Arena5", "swipe right", "wait 2"));
        Assert.Equal(288f, Angle(game), 1);
        // Tapping a locked arena opens the Unlock Theme popup, and the game stays on the level
        // screen.
        string tap = Expect(game, "ArenaName: Arena4", "click ArenaLeft", "wait 2", "tap");
        Assert.Contains("PopUpHeader: [Unlock Theme]", tap);
        Assert.Contains("state: LevelSelection", tap);
    }

    [Fact]
    public void UnlockingAnArenaTakesTheDunksAndIsKept()
    {
        string prefs;
        using (var game = GameSession.AfterTutorial(("TotalDunks", 30)))
        {
            prefs = game.PrefsPath;
            // Three right steps reach Arena4. With 30 dunks it is out of reach, and the popup
            // states a shortfall of 5.
            Expect(game, "PopUpMessage: Need 5 more Dunks", "wait 5", "click Play", "click TimeTrial", "click ArenaRight", "wait 2", "click ArenaRight", "wait 2", "click ArenaRight", "wait 2", "tap");
            // Arena2 costs 25, so paying leaves 30 − 25 = 5.
            Expect(game, "PopUpMessage: Unlock theme for 25 dunks ?", "click PopUpYes", "click ArenaLeft", "wait 2", "click ArenaLeft", "wait 2", "tap");
            string paid = Expect(game, "DunksOnLevelSelection: 5", "click PopUpYes");
            Assert.DoesNotContain("Arena2Lock", paid);
            Assert.DoesNotContain("WatchVideo", paid);
            // Once play starts, Find sees the Arena2 object but not Arena1.
            Expect(game, "state: GamePlay", "tap", "wait 2");
            Assert.NotNull(Part(game, "Arena2"));
            Assert.Null(Part(game, "Arena1"));
        }
        using (var again = new GameSession(prefs))
        {
            // After a relaunch, Arena2 stays unlocked, while Arena3 still shows its lock.
            string kept = Expect(again, "ArenaName: Arena2", "wait 5", "click Play", "click ArenaRight", "wait 2");
            Assert.DoesNotContain("Arena2Lock", kept);
            Assert.DoesNotContain("WatchVideo", kept);
            Assert.Contains("Arena3Lock: [Lock]", kept);
        }
    }

    [Fact]
    public void TimeTrialCountsDownToGameOverAndKeepsTheBestScore()
    {
        string prefs;
        using (var game = GameSession.AfterTutorial())
        {
            prefs = game.PrefsPath;
            // The first time trial opens with a 40-second intro popup.
            string start = game.Run("wait 5", "click Play", "click TimeTrial", "tap", "show");
            Assert.Contains("You got 40 seconds!", start);
            Assert.Contains("SingleTimeOrLives: 40", start);
            // One hit scores 10. The regex accepts 24 to 26 rather than a single exact second.
            string played = game.Run("click PopUpYes", "shoot Ball2 0 300", "wait 4", "wait 10", "show");
            Assert.Contains("SingleScore:  10", played);
            Assert.Matches(new Regex("SingleTimeOrLives: 2[4-6]"), played);
            // Four snapshots a quarter second apart cover the moment the clock reaches 9. In one,
            // the clock text is absent, and another shows 9.
            string[] warning = Instants(game, "wait 17", 0.25, 4);
            Assert.Contains(warning, s => !s.Contains("SingleTimeOrLives:"));
            Assert.Contains(warning, s => s.Contains("SingleTimeOrLives: 9"));
            // The colour is read from the Text component because the printed text does not carry
            // it.
            Assert.Equal(0f, (float)Part(game, "SingleTimeOrLives", "UnityEngine.UI.Text").color.g); // red
            // Time Over is shown first, and game over follows two seconds later with the best
            // score of 10.
            Assert.Contains("TimeOver: [Time Over]", game.Run("wait 8.5", "show"));
            string over = game.Run("wait 2", "show");
            Assert.Contains("state: GameOver", over);
            Assert.Contains("SingleTimeOrLives: 0", over);
            Assert.Contains("BestScore: 10", over);
            Assert.Contains("NewHighScore: [New High Score]", over);
        }
        using (var again = new GameSession(prefs))
        {
            // The relaunch skips the intro popup. Nothing is scored this time, so the best score
            // stays 10.
            string second = again.Run("wait 5", "click Play", "click TimeTrial", "tap", "show");
            Assert.DoesNotContain("You got 40 seconds!", second);
            Assert.Contains("state: GameOver", again.Run("wait 45", "show"));
            Assert.Contains("BestScore: 10", again.Run("show"));
        }
    }

    [Fact]
    public void ArcadeLosesALifeAMissAndKeepsItsOwnBestScore()
    {
        string prefs;
        // TIME_TRIAL is preset to 50, yet scoring 10 in arcade still gives a new high score, so
        // each mode keeps its own best.
        using (var game = GameSession.AfterTutorial(("TIME_TRIAL", 50)))
        {
            prefs = game.PrefsPath;
            string start = Expect(game, "You got 3 Lives!", "wait 5", "click Play", "click Arcade", "tap");
            Assert.Contains("SingleTimeOrLives: 3", start);
            Assert.Contains("SingleTimeOrLivesIcon: [Lives]", start);
            // Instants splits its commands on line breaks. After a hit and a miss, samples 0.1
            // seconds apart catch the lives text missing in one and reading 2 in another.
            string[] miss = Instants(game, "click PopUpYes\n" + Hit + "\nwait 4\n" + Miss + "\nwait 1.3", 0.1, 4);
            Assert.Contains(miss, s => !s.Contains("SingleTimeOrLives:"));
            Assert.Contains(miss, s => s.Contains("SingleTimeOrLives: 2"));
            // Two more misses use up the remaining lives and show Lives Over.
            Expect(game, "LivesOver: [Lives Over]", "wait 3", Miss, "wait 4", Miss, "wait 2");
            string over = Expect(game, "state: GameOver", "wait 3");
            Assert.Contains("BestScore: 10", over);
            Assert.Contains("NewHighScore: [New High Score]", over);
        }
        using (var again = new GameSession(prefs))
        {
            // A relaunch starts again with 3 lives and no intro popup.
            string second = Expect(again, "SingleTimeOrLives: 3", "wait 5", "click Play", "click Arcade", "tap");
            Assert.DoesNotContain("You got 3 Lives!", second);
        }
    }

    [Fact]
    public void ThreeBasketsLightTheFireForADunkAndAMissPutsItOut()
    {
        using var game = GameSession.AfterTutorial(("TotalDunks", 5), ("PlayedFirstTimeSinglePlayerArcade", "False"));
        game.Run("wait 5", "click Play", "click Arcade", "tap");
        // The ball's depth tells a ball in flight from one resting at its start.
        float Z() => (float)Part(game, "Ball2").transform.position.z;
        float home = Z();
        string shot = Expect(game, "SingleScore:  10", Hit, "wait 1");
        Assert.Matches(new Regex("ShotText: (Nice Shot|Great|Awesome)"), shot);
        Assert.NotEqual(home, Z()); // in flight
        game.Run("wait 3", Hit, "wait 4");
        Assert.Equal(home, Z()); // back in its place
        Assert.Null(Part(game, "Fire"));
        // The third straight basket makes the Fire object appear.
        game.Run(Hit, "wait 4");
        Assert.NotNull(Part(game, "Fire"));
        // A shot while the fire burns is a dunk. The score goes from 30 to 50, so a dunk is worth
        // 20, and the saved total goes from 5 to 6 at once.
        string dunk = Expect(game, "SingleScore:  50", Hit, "wait 1");
        Assert.Contains("SingleDunks: 1", dunk);
        Assert.Contains("DunkText: Dunk!", dunk);
        Assert.Equal(6, game.Call("UnityEngine.PlayerPrefs", "GetInt", "TotalDunks", 0));
        game.Run("wait 3", Hit, "wait 4", Hit, "wait 4", Hit, "wait 4");
        Assert.NotNull(Part(game, "Fire"));
        // The fire survives three more baskets, but a single miss puts it out.
        game.Run(Miss, "wait 4");
        Assert.Null(Part(game, "Fire"));
        Expect(game, "SingleScore:  90", Hit, "wait 4");
        float HoopX() => (float)Part(game, "Basket").transform.position.x;
        // Ten more hits take the score to 210, past 200. The hoop's x is then read again after one
        // more second.
        for (int i = 0; i < 10; i++) game.Run(Hit, "wait 4");
        float hoop = HoopX();
        Expect(game, "SingleScore:  210", "wait 1");
        Assert.NotEqual(hoop, HoopX(), 2); // past 200 points the hoop moves
    }

    [Fact]
    public void PauseStopsTimeResumeRunsItRestartFadesToANewGameAndHomeReloads()
    {
        using var game = GameSession.AfterTutorial(("PlayedFirstTimeSinglePlayer", "False"));
        // No intro popup appears here, so a hit plus 4 seconds leaves 36 of the 40 seconds.
        Expect(game, "SingleTimeOrLives: 36", "wait 5", "click Play", "click TimeTrial", "tap", Hit, "wait 4");
        // Five paused seconds leave the clock at 36, and five resumed seconds bring it to 31.
        string paused = Expect(game, "SingleTimeOrLives: 36", "click Pause", "wait 5");
        Assert.Contains("state: Pause", paused);
        Assert.Contains("buttons: Resume, Restart, Home", paused);
        Expect(game, "SingleTimeOrLives: 31", "click Resume", "wait 5");
        // Restart sets the score to 0 and the clock to 40 under a RestartFade overlay. The overlay
        // is gone when the clock reads 39.
        string restart = Expect(game, "SingleScore:  0", "click Pause", "click Restart", "wait 2");
        Assert.Contains("SingleTimeOrLives: 40", restart);
        Assert.NotNull(Part(game, "RestartFade"));
        Expect(game, "SingleTimeOrLives: 39", "wait 3");
        Assert.Null(Part(game, "RestartFade"));
        // Home goes back to the main menu, where only Play is listed.
        Assert.Contains("buttons: Play", Expect(game, "state: MainMenu", "click Pause", "click Home", "wait 1"));
    }

    [Fact]
    public void SmallComponentsCountFramesTurnStretchFrameAndZoom()
    {
        using var game = GameSession.AfterTutorial(("PlayedFirstTimeSinglePlayer", "False"));
        // The FPS counter prints a rate near 60 with two decimals.
        Assert.Matches(new Regex(@"gui: (59|60)\.\d\d FPS"), game.Run("wait 5", "show"));
        float Turn() => (float)Part(game, "MenuBall").transform.eulerAngles.y;
        float before = Turn();
        game.Run("wait 1");
        // Adding 360 before the modulo turns a falling angle into a positive delta, even when the
        // angle wraps past 0.
        Assert.Equal(57.3, (before - Turn() + 360) % 360, 0); // a radian a second
        // 1080/1920 = 0.5625, and dividing by 2/3 gives 0.84375. The Background has this scale on
        // the menu, and the Floor takes it once play starts.
        const float stretch = 1080f / 1920 / (2f / 3);
        Assert.Equal(stretch, (float)Part(game, "Background").transform.localScale.x, 3);
        Assert.Equal(1f, (float)Part(game, "Floor").transform.localScale.x);
        dynamic rect = Part(game, "BackgroundCamera", "UnityEngine.Camera").rect;
        // 0.125 + 0.75 + 0.125 = 1, so equal bands are left above and below.
        Assert.Equal((0.125f, 0.75f), ((float)rect.y, (float)rect.height)); // letterbox
        string Orientation() => Static(game, "UnityEngine.Screen", "orientation").ToString();
        Assert.Equal("Portrait", Orientation());
        float CameraZ() => (float)Part(game, "Main Camera").transform.position.z;
        // The main camera sits at z 7.65 on the menu and 7 in play, and the screen turns to
        // landscape.
        Assert.Equal(7.65f, CameraZ(), 3);
        string played = game.Run("click Play", "click TimeTrial", "swipe up", "tap", "wait 1", "show");
        Assert.Equal(7f, CameraZ(), 3);
        Assert.DoesNotContain("Arena2Lock", played); // the level announced: only the chosen arena stays
        Assert.Equal(stretch, (float)Part(game, "Floor").transform.localScale.x, 3);
        Assert.Equal("LandscapeLeft", Orientation());

        // The drag and click handlers write to the session's Log. By this point exactly one
        // pointer click has been logged.
        Assert.Contains("OnBeginDrag called.", game.Log);
        Assert.Contains("OnEndDrag called.", game.Log);
        Assert.Single(Regex.Matches(game.Log, "OnPointerClick called."));

        // Screen is set to 1920×1080 before the multiplayer scene loads. The short wait lets the
        // scene set up its camera.
        Static(game, "UnityEngine.Screen", "width", 1920);
        Static(game, "UnityEngine.Screen", "height", 1080);
        game.Call("UnityEngine.SceneManagement.SceneManager", "LoadScene", "Multiplayerscene");
        game.Run("wait 0.1");
        rect = Part(game, "BackgroundCamera", "UnityEngine.Camera").rect;
        // 0.2890625 × 2 + 0.421875 = 1, leaving equal side bands.
        Assert.Equal((0.2890625f, 0.421875f), ((float)rect.x, (float)rect.width)); // pillarbox
    }

    // Runs the commands, then "show"; asserts that the answer holds the text and returns it.
    static string Expect(GameSession game, string text, params string[] commands)
    {
        // show is added last, so the returned text is the state after every command has run.
        string shown = game.Run(commands.Append("show").ToArray());
        Assert.Contains(text, shown);
        return shown;
    }

    // Runs the commands (one a line), then shows the game at instants a step apart.
    static string[] Instants(GameSession game, string commands, double step, int count)
    {
        game.Run(commands.Split('\n'));
        // The first sample is taken right after the commands, and each later one after one more
        // step. A count of 4 with a step of 0.25 spans 0.75 seconds.
        return Enumerable.Range(0, count).Select(i => i == 0 ? game.Run("show") : game.Run("wait " + step, "show")).ToArray();
    }

    // The active object of that name in the launch, or its component of that type.
    static dynamic Part(GameSession game, string name, string component = null)
    {
        // Find goes through the session, so objects come from the engine the session loaded.
        // Inactive objects give null.
        object go = game.Call("UnityEngine.GameObject", "Find", name);
        if (go == null || component == null) return go;
        // The component type is looked up in the same assembly, and an unknown name throws.
        // GetComponent<T> is built by reflection because T is known only at run time.
        var type = go.GetType().Assembly.GetType(component, true);
        return go.GetType().GetMethod("GetComponent").MakeGenericMethod(type).Invoke(go, null);
    }

    /// <summary>
    /// The carousel's local y rotation, compared above against multiples of 72.
    /// </summary>
    static float Angle(GameSession game) { return (float)Part(game, "Machines").transform.localEulerAngles.y; }

    // Reads, or with a value sets, a static field of the launch's engine stand-in.
    static object Static(GameSession game, string type, string field, object value = null)
    {
        // The engine assembly is reached through the Canvas object's type. A null value means the
        // field is only read.
        var info = ((object)Part(game, "Canvas")).GetType().Assembly.GetType(type, true).GetField(field);
        if (value != null) info.SetValue(null, value);
        return info.GetValue(null);
    }
}
