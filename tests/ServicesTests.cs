/*
 * Drives a GameSession with host commands (wait, click, network, background and show) and asserts
 * on the text the game prints back. The tests cover settings, the in-app store, banner and
 * interstitial ads, rewarded videos, leaderboards and More Apps. Each test opens a session with
 * preset preference values and runs batches of commands, each batch returning its output as one
 * string, then checks substrings or counts in that output. Persistence is checked in two ways: by
 * reading the session's prefs file as text, and by opening a second GameSession on the same
 * PrefsPath after the first is disposed. Calls made with game.Call go into the game directly, so
 * their output is captured with Printed.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Settings, the store, ads, leaderboards and More Apps, played through the host as a user would.
/// </summary>
public class ServicesTests
{
    /// <summary>
    /// The product id comes from the game's own constants, so the expected store and popup lines
    /// use whatever id the game uses.
    /// </summary>
    const string RemoveAds = Constants.REMOVE_ADS_ID;

    /// <summary>
    /// Counts non-overlapping literal matches. Regex.Escape keeps characters such as the
    /// parentheses in "(MainMenu)" from being read as a regex group. For example, two
    /// "interstitial" lines in the output give 2.
    /// </summary>
    static int Count(string text, string line) { return Regex.Matches(text, Regex.Escape(line)).Count; }

    /// <summary>What the game printed during a call made straight into it (not typed to the host).</summary>
    static string Printed(Action call)
    {
        var before = Console.Out;
        var printed = new StringWriter();
        // Only this call's output lands in the StringWriter. The finally restores the previous
        // writer even if the call throws, so later host output and other tests still print
        // normally.
        Console.SetOut(printed);
        try { call(); } finally { Console.SetOut(before); }
        return printed.ToString();
    }

    [Fact]
    public void SettingsMuteIsKeptAcrossARestartAndMusicIsSaved()
    {
        string prefs;
        using (var game = GameSession.AfterTutorial())
        {
            prefs = game.PrefsPath;
            // The wait lets the launch reach the menu before Settings is clicked. While the
            // settings panel is open, the printed state is None.
            string open = game.Run("wait 5", "click Settings", "show");
            Assert.Contains("state: None", open);
            Assert.Contains("Mute: [Sound On]", open);
            Assert.DoesNotContain("(muted)", open);
            // Mute switches all three audio sources together. Toggling Music is the separate step
            // that gets written to the prefs file.
            string muted = game.Run("click Mute", "toggle Music", "show");
            Assert.Contains("Mute: [Sound Off]", muted);
            Assert.Contains("backgroundMusicSource: (muted)", muted);
            Assert.Contains("clockAudioSource: (muted)", muted);
            Assert.Contains("buttonClickSource: (muted)", muted);
            Assert.Contains("state: MainMenu", game.Run("click CloseSettings", "show"));
            // Prefs values are stored as type-tagged strings, like TotalDunks as i:7 elsewhere, so
            // i:0 is the music setting saved as off.
            Assert.Contains("\"Music\":\"i:0\"", File.ReadAllText(prefs));
        }
        // A new session on the same prefs file acts as a relaunch, so the muted state must come
        // back from disk. Clicking Mute once more turns every source back on.
        using (var again = new GameSession(prefs))
        {
            string kept = again.Run("wait 5", "click Settings", "show");
            Assert.Contains("Mute: [Sound Off]", kept);
            Assert.Contains("backgroundMusicSource: (muted)", kept);
            string unmuted = again.Run("click Mute", "show");
            Assert.Contains("Mute: [Sound On]", unmuted);
            Assert.DoesNotContain("(muted)", unmuted);
        }
    }

    [Fact]
    public void TheStoreRefusesRemoveAdsAndRestoreFindsNothingWithRetryOffline()
    {
        using (var game = GameSession.AfterTutorial())
        {
            // Without a payment method, the store prints a failure for the remove-ads product.
            string buy = game.Run("wait 5", "click Settings", "click RemoveAds", "show");
            Assert.Contains("store: purchase of " + RemoveAds + " failed: no payment", buy);
            string restore = game.Run("click Restore", "show");
            Assert.Contains("store: restore found nothing", restore);
            Assert.Contains("PopUpMessage: No item to restore", restore);
            // The banner shows again on returning to the menu because ads were not removed.
            Assert.Contains("ads: banner shown", game.Run("click PopUpYes", "click CloseSettings"));

            // With the network off, the store is never reached and a Retry popup appears instead.
            // Clicking Retry after network on repeats whichever request was refused, purchase or
            // restore.
            string offline = game.Run("click Settings", "network off", "click RemoveAds", "show");
            Assert.DoesNotContain("store:", offline);
            Assert.Contains("PopUpMessage: No internet connection", offline);
            Assert.Contains("PopUpYes: [Retry]", offline);
            // The one-second wait gives the retried request time to print its result.
            Assert.Contains("store: purchase of " + RemoveAds + " failed: no payment", game.Run("network on", "click PopUpYes", "wait 1"));
            Assert.Contains("PopUpMessage: No internet connection", game.Run("network off", "click Restore", "show"));
            string retried = game.Run("network on", "click PopUpYes", "wait 1", "show");
            Assert.Contains("store: restore found nothing", retried);
            Assert.Contains("PopUpMessage: No item to restore", retried);
        }
    }

    [Fact]
    public void AnOwnedRemoveAdsIsRestoredAndThenNoAdShows()
    {
        string prefs;
        using (var game = GameSession.AfterTutorial())
        {
            prefs = game.PrefsPath;
            game.Run("wait 5", "click Settings");
            // The ownership is marked directly on the store class, so Restore has a product to
            // find. The restore then saves NoAds as i:1 in the prefs file.
            game.Call("AppStore.Store", "MarkOwnedForTest", RemoveAds);
            string restored = game.Run("click Restore", "show");
            Assert.Contains("store: restore found " + RemoveAds, restored);
            Assert.Contains("PopUpMessage: " + Constants.ITEM_RESTORED, restored);
            Assert.Contains("\"NoAds\":\"i:1\"", File.ReadAllText(prefs));
            Assert.DoesNotContain("ads: banner shown", game.Run("click PopUpYes", "click CloseSettings"));
            // Once the product is known to be owned, buying or restoring again is answered only by
            // popups, with no further store line.
            string bought = game.Run("click Settings", "click RemoveAds", "show");
            Assert.DoesNotContain("store:", bought);
            Assert.Contains("PopUpMessage: Already purchased", bought);
            string again = game.Run("click PopUpYes", "click Restore", "show");
            Assert.DoesNotContain("store:", again);
            Assert.Contains("PopUpMessage: Already Restored", again);
        }
        // A later launch with NoAds: no indicator, banner or interstitial, on menus, game overs or resume.
        using (var later = new GameSession(prefs, ("PlayedFirstTimeSinglePlayerArcade", "False")))
        {
            // With NoAds saved, the launch shows no Loading indicator, unlike the ad test, which
            // sees one on LevelSelection.
            string start = later.Run("show");
            Assert.Contains("state: MainMenu", start);
            Assert.DoesNotContain("ActivityIndicator", start);
            string played = later.Run("wait 5", "click Play", "click Arcade", "tap");
            // Each round is three misses, which end the arcade game, followed by a restart. Three
            // rounds therefore give three game overs, the count that triggers an interstitial in
            // the ad test.
            for (int round = 0; round < 3; round++)
                played += later.Run("shoot Ball2 200 300", "wait 4", "shoot Ball2 200 300", "wait 4", "shoot Ball2 200 300", "wait 6", "show", "click Restart", "wait 4");
            Assert.Equal(3, Count(played, "state: GameOver"));
            // Going Home, then background and foreground, is the resume path that shows an
            // interstitial when ads are on.
            played += later.Run("click Pause", "click Home", "wait 2", "background", "foreground");
            Assert.DoesNotContain("ads:", played);
        }
    }

    [Fact]
    public void BannerOnMenusAndGameOverInterstitialsOnLaunchEveryThirdGameOverAndResume()
    {
        // With these presets, the launch passes through LevelSelection under a Loading indicator
        // before reaching the menu.
        using (var game = GameSession.AfterTutorial(("PlayedFirstTime", "False"), ("PlayedFirstTimeSinglePlayerArcade", "False")))
        {
            string loading = game.Run("wait 3.5", "show");
            Assert.Contains("state: LevelSelection", loading);
            Assert.Contains("ActivityIndicator: [Loading]", loading);
            Assert.DoesNotContain("interstitial", loading);
            string menu = game.Run("wait 1", "show");
            Assert.Contains("state: MainMenu", menu);
            Assert.DoesNotContain("ActivityIndicator", menu);
            Assert.Contains("ads: banner shown", menu);
            // The count also includes the next five seconds, so the launch interstitial must
            // appear exactly once and not repeat.
            Assert.Equal(1, Count(menu + game.Run("wait 5"), "ads: chartboost interstitial (MainMenu)"));

            // Play after the launch interstitial: the banner goes, and time runs again (misses count).
            Assert.EndsWith("ads: banner hidden", game.Run("click Play", "click Arcade", "tap").Trim());
            // Interstitials follow every third game over. Rounds 1 and 2 show only the banner;
            // round 3 also prints the interstitial.
            for (int round = 1; round <= 3; round++)
            {
                string over = game.Run("shoot Ball2 200 300", "wait 4", "shoot Ball2 200 300", "wait 4", "shoot Ball2 200 300", "wait 6", "show");
                Assert.Contains("state: GameOver", over);
                Assert.Contains("ads: banner shown", over);
                Assert.Equal(round == 3 ? 1 : 0, Count(over, "ads: chartboost interstitial (GameOver)"));
                // Restart hides the banner again before the next round starts.
                Assert.Contains("ads: banner hidden", game.Run("click Restart", "wait 4"));
            }

            // Resume on the main menu: one ad, then none until it is re-armed a second after it closed.
            string resumed = game.Run("click Pause", "click Home", "wait 2", "background", "foreground", "show");
            Assert.Contains("state: MainMenu", resumed);
            Assert.Equal(1, Count(resumed, "interstitial"));
            // An immediate second resume falls inside the re-arm delay, so nothing is shown. The
            // resume after 1.5 seconds shows one ad again.
            Assert.DoesNotContain("interstitial", game.Run("background", "foreground"));
            Assert.Equal(1, Count(game.Run("wait 1.5", "background", "foreground"), "interstitial"));
        }
    }

    [Fact]
    public void TheSearchingScreenShowsTheBanner()
    {
        // With a name and an image preset, the tap after Multiplayer reaches the searching screen
        // directly.
        using (var game = GameSession.AfterTutorial(("PlayerName", "Ann"), ("PlayerImageIndex", 1)))
        {
            game.Run("wait 5", "click Play", "click Multiplayer");
            string searching = game.Run("tap", "show");
            Assert.Contains("state: SearchingScreen", searching);
            Assert.Contains("ads: banner shown", searching);
        }
    }

    [Fact]
    public void AWatchedVideoGivesTwoDunksAndRetriesOffline()
    {
        // Starting from 5 dunks makes the reward show as the change from 5 to 7.
        using (var game = GameSession.AfterTutorial(("TotalDunks", 5)))
        {
            string video = game.Run("wait 5", "click Play", "swipe left", "click WatchVideo", "show");
            Assert.Contains("ads: unity video (rewardedVideo)", video);
            // The reward popup appears while the level screen still shows 5. The new total appears
            // only after PopUpYes, then on the menu, then in the prefs file.
            Assert.Contains("PopUpMessage: You got 2 Dunks.", video);
            Assert.Contains("DunksOnLevelSelection: 5", video);
            Assert.Contains("DunksOnLevelSelection: 7", game.Run("click PopUpYes", "show"));
            Assert.Contains("DunksOnMenu: 7", game.Run("click Back", "show"));
            Assert.Contains("\"TotalDunks\":\"i:7\"", File.ReadAllText(game.PrefsPath));

            // Offline, no video plays. Retry after network on replays the request and grants the
            // reward again.
            string offline = game.Run("click Play", "network off", "click WatchVideo", "show");
            Assert.DoesNotContain("unity video", offline);
            Assert.Contains("PopUpMessage: No internet connection", offline);
            Assert.Contains("PopUpYes: [Retry]", offline);
            Assert.Contains("PopUpMessage: You got 2 Dunks.", game.Run("network on", "click PopUpYes", "wait 1", "show"));
        }
    }

    [Fact]
    public void NewBestScoresAndWinsGoToTheirModesBoardAndAchievementsShow()
    {
        using (var game = GameSession.AfterTutorial(("PlayedFirstTimeSinglePlayer", "False"), ("PlayerName", "Ann"), ("PlayerImageIndex", 1)))
        {
            // One hit scores 10, and the 45-second wait runs past the 40-second clock. The
            // game-over screen then reports 10 to the time trial board.
            string over = game.Run("wait 5", "click Play", "click TimeTrial", "tap", "shoot Ball2 0 300", "wait 45", "show");
            Assert.Contains("BestScore: 10", over);
            Assert.Contains("play games: score 10 reported to LEADERBOARD_TIME_TRIAL_ID", over);
            Assert.Contains("play games: leaderboard LEADERBOARD_TIME_TRIAL_ID: 10", game.Run("click Leaderboard"));

            // The opponent command sets up a room with Bob. When Bob leaves, the local player is
            // shown as the winner and one win is reported.
            string won = game.Run("click Home", "wait 2", "click Play", "click Multiplayer", "opponent room Bob 0 2", "tap", "wait 2", "opponent leave", "wait 2", "show");
            Assert.Contains("GameOverHeading: [You Win]", won);
            Assert.Contains("play games: score 1 reported to LEADERBOARD_TOTAL_WINS_ID", won);
            Assert.Contains("play games: leaderboard LEADERBOARD_TOTAL_WINS_ID: 1", game.Run("click Leaderboard"));

            // Achievement calls go straight to the Leaderboard class, so Printed captures their
            // output. The progress is passed as a double.
            Assert.Contains("play games: achievement first_dunk progress 50", Printed(() => game.Call("Leaderboard", "Achievementunlock", "first_dunk", 50.0)));
            Assert.Contains("play games: achievements: first_dunk 50", Printed(() => game.Call("Leaderboard", "ShowAchievementUI")));
        }
    }

    [Fact]
    public void SignedOutASubmitOrAShowStartsASignInInstead()
    {
        GameSession offline;
        // The variable is set only while the session is built, so the session starts offline.
        // Clearing it in finally stops it from carrying over into other tests.
        Environment.SetEnvironmentVariable("NETWORK", "off");
        try { offline = GameSession.AfterTutorial(("PlayedFirstTimeSinglePlayerArcade", "False")); }
        finally { Environment.SetEnvironmentVariable("NETWORK", null); }
        using (var game = offline)
        {
            game.Run("wait 5", "click Play", "click Arcade", "tap", "shoot Ball2 0 300", "wait 4");
            string over = game.Run("shoot Ball2 200 300", "wait 4", "shoot Ball2 200 300", "wait 4", "shoot Ball2 200 300", "wait 6", "show");
            Assert.Contains("BestScore: 10", over);
            // While signed out, no score is reported; a sign-in is attempted instead, and it fails
            // offline. The same happens for an achievement call.
            Assert.Contains("play games: sign-in failed", over);
            Assert.DoesNotContain("reported", over);
            Assert.Contains("play games: sign-in failed", Printed(() => game.Call("Leaderboard", "Achievementunlock", "first_dunk", 50.0)));
            // The first Leaderboard click after network on only signs in. The board opens on the
            // next click, with no arcade score, because the earlier report never happened.
            string signIn = game.Run("network on", "click Leaderboard");
            Assert.Contains("play games: signed in", signIn);
            Assert.DoesNotContain("play games: leaderboard", signIn);
            Assert.Contains("play games: leaderboard LEADERBOARD_ARCADE_ID: no score", game.Run("click Leaderboard"));
        }
    }

    [Fact]
    public void MoreAppsShowsWhenCachedElseCachesAndRetriesOffline()
    {
        using (var game = GameSession.AfterTutorial())
        {
            // The first click shows More Apps, the second shows nothing, and the third shows it
            // again, so clicks alternate between showing and caching.
            Assert.Contains("ads: chartboost more apps (Default)", game.Run("wait 5", "click MoreGames"));
            Assert.DoesNotContain("more apps", game.Run("click MoreGames"));
            Assert.Contains("ads: chartboost more apps (Default)", game.Run("click MoreGames"));
            string offline = game.Run("network off", "click MoreGames", "show");
            Assert.Contains("PopUpMessage: No internet connection", offline);
            Assert.Contains("PopUpYes: [Retry]", offline);
            // Retry after network on only caches, so nothing shows until the following click.
            Assert.DoesNotContain("more apps", game.Run("network on", "click PopUpYes", "wait 1"));
            Assert.Contains("ads: chartboost more apps (Default)", game.Run("click MoreGames"));
        }
    }
}
