// The player's part of loading the scene "Multiplayerscene": makes every object, component and
// reference that the game's scripts use, wired as the Unity scene would be. It is registered with
// the stand-in SceneManager, which calls it on each load of the scene.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the game's one scene. Values are chosen so that the balls' shots play as on a device: a
/// straight upward drag from Ball2 scores, a wide one misses.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// The place of the user's and the opponent's balls, in x: left, middle and right as the camera
    /// sees them.
    /// </summary>
    static readonly float[] ballX = { 0.3f, 0f, -0.3f };
    const float BallY = 0.63f, BallZ = 2.97f, BallMass = 0.5f, MachineRadius = 5f;

    /// <summary>
    /// Build creates each object before handing it to the scripts that reference it, and it assigns
    /// every reference before returning. Screens made with active false stay hidden until a script
    /// turns them on, and Host's commands find objects only among active ones.
    /// </summary>
    public static void Build()
    {
        // The camera object is both named "Main Camera" and tagged MainCamera. Its Animator is
        // kept in cameraAnimator so that GameManager can receive it further down.
        var camera = Make("Main Camera", null, tag: "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<Animation>();
        var cameraAnimator = camera.AddComponent<Animator>();
        camera.AddComponent<CameraController>();
        // AddComponent<Camera>() returns the Camera, and .gameObject leads back to the same object
        // so that the aspect-ratio component is added beside it.
        Make("BackgroundCamera").AddComponent<Camera>().gameObject.AddComponent<ControlCameraAspectRatio>();

        // Canvas is the root of every screen-space screen below. ui: true gives it and its UI
        // children a RectTransform from creation.
        var canvas = Make("Canvas", null, ui: true);

        // Popup: one dialog for every message.
        var popUpController = Make("PopUpController").AddComponent<PopUpController>();
        // The dialog starts hidden, and PopUpController gets the object to show and hide through
        // PopUpScreen.
        var popUp = Make("PopUp", canvas, false, ui: true);
        popUpController.PopUpScreen = popUp;
        popUpController.header = MakeImage("PopUpHeader", popUp, null);
        popUpController.message = MakeText("PopUpMessage", popUp);
        popUpController.yesButton = MakeButton("PopUpYes", popUp, () => popUpController.BuyPressed());
        popUpController.noButton = MakeButton("PopUpNo", popUp, () => popUpController.NoPressed());
        // Only the No button gets its art here. The Yes button's image keeps a null sprite, and
        // the Ok and Retry pictures go into the controller's own sprite fields.
        popUpController.noButton.GetComponent<Image>().sprite = Art("No");
        popUpController.unlockThemeSprite = Art("Unlock Theme");
        popUpController.retryButton = Art("Retry");
        popUpController.yesButtonSprite = Art("Ok");
        popUpController.timeTrail = Art("Time Trial");
        popUpController.arcade = Art("Arcade");
        popUpController.skipTutorial = Art("Skip Tutorial");

        // Sound.
        var soundObject = Make("SoundManager");
        var soundManager = soundObject.AddComponent<SoundManager>();
        // Set writes these by field name through reflection, so every string must match a
        // SoundManager field exactly, private ones included.
        foreach (var source in new[] { "backgroundMusicSource", "clockAudioSource", "ballBounce_Source", "buttonClickSource" })
            Set(soundManager, source, Make(source, soundObject).AddComponent<AudioSource>()); // one object each, so "show" can name a muted one
        // Each clip is named after the field it fills, which makes a played clip identifiable by
        // name.
        foreach (var clip in new[] { "buttonClick", "singlePlayerAudio", "multiPlayerAudio", "winningSound", "lossSound", "turnChangeSound", "buttonClickClip" })
            Set(soundManager, clip, new AudioClip { name = clip });
        soundManager.messageSounds = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
        soundManager.SoundOn = Art("Sound On");
        soundManager.SoundOff = Art("Sound Off");

        // Ads.
        var ads = Make("AdsManager");
        var adsUtility = ads.AddComponent<AdsUtility>();
        adsUtility.admob_baner_Android_ID = "banner";
        adsUtility.admob_Interstitial_Android_ID = "interstitial";
        adsUtility.UnityAdID_Android = "video";
        ads.AddComponent<AdsHandler>();

        // UI manager with its screens.
        var uiManager = Make("UIManager").AddComponent<UIManager>();
        // Both screens start hidden. Judged by the code, UIManager's InGameMenu field receives the
        // level-selection screen, not a play-time menu.
        var mainMenu = Make("MainMenu", canvas, false, ui: true);
        var levelSelection = Make("LevelSelection", canvas, false, ui: true);
        Set(uiManager, "MainMenu", mainMenu);
        Set(uiManager, "InGameMenu", levelSelection);
        Set(uiManager, "MainCamera", camera);
        uiManager.dunksOnMenuScreen = MakeText("DunksOnMenu", mainMenu);
        uiManager.dunksOnLevelSelectionScreen = MakeText("DunksOnLevelSelection", levelSelection);
        MakeButton("Play", mainMenu, () => uiManager.OnPlayButton());
        MakeButton("MoreGames", mainMenu, () => uiManager.OnMoreGames());
        MakeButton("Leaderboard", mainMenu, () => uiManager.ShowLeaderBoard());
        MakeButton("Settings", mainMenu, () => uiManager.PressSettings());
        Make("MenuBall", mainMenu).AddComponent<rotateBall>();
        MakeButton("Back", levelSelection, () => uiManager.OnBackButton());
        MakeButton("Arcade", levelSelection, () => uiManager.ArcadeModeSlected());
        MakeButton("TimeTrial", levelSelection, () => uiManager.TimeBasedModeSelected());
        MakeButton("Multiplayer", levelSelection, () => uiManager.MultiPlayerModeSelected());
        // Host's swipe and tap commands find this object through its SwipeManager and the name
        // "ArenaArea", then drive its EventTrigger components. Renaming it or dropping
        // SwipeManager breaks those commands.
        var arenaArea = Make("ArenaArea", levelSelection, ui: true);
        arenaArea.AddComponent<SwipeManager>();
        arenaArea.AddComponent<EventTriggerExample>();

        var settings = Make("SettingsPopUp", canvas, false, ui: true);
        uiManager.settingsPopUp = settings;
        var settingsController = settings.AddComponent<SettingsPopUpController>();
        settingsController.NoAdsImage = MakeImage("NoAdsImage", settings, Art("Remove Ads"));
        settingsController.adsPurchased = Art("Ads Purchased");
        // The popup deactivates itself first, and only then does UIManager's close handler run.
        MakeButton("CloseSettings", settings, () => { settings.SetActive(false); uiManager.CloseSettingsPopUp(); });
        MakeButton("RemoveAds", settings, () => settingsController.ClickRemoveAds());
        MakeButton("Restore", settings, () => settingsController.ClickToRestoreRemoveAds());
        // The Mute button's own Image becomes SoundManager's SoundImage, so the picture on that
        // button is what the sound scripts change.
        soundManager.SoundImage = MakeButton("Mute", settings, () => soundManager.MuteGame()).GetComponent<Image>();
        var music = MakeToggle("Music", settings);
        // isOn is set before the listener is added, so this initial true does not call
        // OnMusicClicked. Only later changes, such as Host's toggle command, reach it.
        music.isOn = true;
        music.onValueChanged.AddListener(isOn => uiManager.OnMusicClicked(isOn));
        Set(uiManager, "musicToggleButton", music);

        var playerInfoPopUp = Make("PlayerInfoPopUp", canvas, false, ui: true);
        uiManager.playerInfoPopUp = playerInfoPopUp;
        var playerInfo = playerInfoPopUp.AddComponent<PlayerInfo>();
        playerInfo.inputField = Make("NameField", playerInfoPopUp, ui: true).AddComponent<InputField>();
        // A single Text serves as both the input field's text component and PlayerInfo.playerName.
        // Typing into NameField is therefore what playerName shows.
        playerInfo.inputField.textComponent = playerInfo.playerName = MakeText("NameText", playerInfo.inputField.gameObject);
        playerInfo.allImages = new Toggle[5];
        for (int i = 0; i < 5; i++)
        {
            // avatar is declared inside the loop body, so each listener captures its own toggle.
            // Capturing i instead would give every listener the value 5 once the loop ends.
            var avatar = playerInfo.allImages[i] = MakeToggle(i.ToString(), playerInfoPopUp);
            avatar.onValueChanged.AddListener(isOn => playerInfo.ImageSelect(avatar));
        }
        // Submit saves the entry, hides the popup and then calls MultiPlayerModeSelected again.
        // The multiplayer choice therefore re-runs once a name is filled.
        playerInfo.submitButton = MakeButton("Submit", playerInfoPopUp, () =>
        {
            playerInfo.InformationFilled();
            playerInfoPopUp.SetActive(false);
            uiManager.MultiPlayerModeSelected();
        });
        MakeButton("Cancel", playerInfoPopUp, () =>
        {
            playerInfo.PressCancel();
            playerInfoPopUp.SetActive(false);
            uiManager.CloseSettingsPopUp();
        });

        // Play screens: pause, game over, turn banner.
        var hud = Make("GamePlayHUD", canvas, ui: true);
        uiManager.pauseButton = MakeButton("Pause", hud, () => uiManager.PressPause());
        // Pause and BackToQuit exist from the start but stay hidden, while the HUD holding them is
        // active.
        uiManager.pauseButton.gameObject.SetActive(false);
        uiManager.BackButton = MakeButton("BackToQuit", hud, () => uiManager.PressBackToQuit());
        uiManager.BackButton.gameObject.SetActive(false);
        uiManager.pauseScreen = Make("PauseScreen", canvas, false, ui: true);
        MakeButton("Resume", uiManager.pauseScreen, () => uiManager.PressResume());
        MakeButton("Restart", uiManager.pauseScreen, () => uiManager.PressRestart());
        MakeButton("Home", uiManager.pauseScreen, () => uiManager.PressHome());

        var gameOver = uiManager.gameOverScreen = Make("GameOverScreen", canvas, false, ui: true);
        uiManager.gameOverHeadingImage = MakeImage("GameOverHeading", gameOver, null);
        uiManager.youWinSprite = Art("You Win");
        uiManager.youLoseSprite = Art("You Lose");
        uiManager.matchTieSprite = Art("Match Tie");
        uiManager.gameOverHeadingSprite = Art("Game Over");
        // The inner MakeText makes a label such as "ScoreLabel" with the text "Score". Its
        // .gameObject becomes the parent of the empty value text that UIManager fills, here
        // GameOverScore.
        uiManager.gameOverScoreText = MakeText("GameOverScore", MakeText("ScoreLabel", gameOver, "Score").gameObject);
        uiManager.bestScoreText = MakeText("BestScore", MakeText("BestScoreLabel", gameOver, "High Score").gameObject);
        uiManager.totalWinsText = MakeText("TotalWins", MakeText("WinsLabel", gameOver, "Total Wins").gameObject);
        uiManager.dunksOnGameOverText = MakeText("GameOverDunks", MakeText("DunksLabel", gameOver, "Dunks").gameObject);
        uiManager.newHighScore = MakeImage("NewHighScore", gameOver, Art("New High Score")).gameObject;
        // "Restart", "Home" and "Leaderboard" are names shared with other screens. Host's click
        // takes the first active, interactable match, so the active screen decides which button is
        // pressed.
        MakeButton("Restart", gameOver, () => uiManager.PressRestart());
        MakeButton("Home", gameOver, () => uiManager.PressHome());
        MakeButton("Leaderboard", gameOver, () => uiManager.ShowLeaderBoard());

        uiManager.turnDeciderPanel = Make("TurnBanner", canvas, false, ui: true);
        uiManager.turnName = MakeImage("TurnName", uiManager.turnDeciderPanel, null);
        // Index 0 is the user's turn banner and index 1 the opponent's.
        uiManager.playerNames = new[] { Art("Your Turn"), Art("Opponent's Turn") };
        // These three are world-space TextMeshes, not children of the canvas. Host's show prints
        // them whenever their text is not empty.
        uiManager.gameScoreText = Make("GameScore").AddComponent<TextMesh>();
        uiManager.dunksInGamePlayText = Make("DunksInGame").AddComponent<TextMesh>();
        uiManager.TimeOrLivesText = Make("TimeOrLivesInGame").AddComponent<TextMesh>();

        // Score panels on the arena machine.
        var singlePanel = Make("SinglePlayerPanel", null, ui: true);
        // The single-player board gets 0 turns, so its per-turn arrays are empty, not null. The
        // multiplayer board gets 5, giving PlayerTurn1 to PlayerTurn5 and OpponentTurn1 to
        // OpponentTurn5.
        var singleBoard = MakeScoreBoard(singlePanel, "Single", 0);
        // timeText is the same Text object as the board's lives field, so both scripts write to
        // one label.
        singlePanel.AddComponent<SinglePlayerGamePlayUIController>().timeText = singleBoard.lives;
        var multiPanel = Make("MultiplayerPanel", null, ui: true);
        MakeScoreBoard(multiPanel, "Multi", 5);
        multiPanel.AddComponent<MultiplayerGamePlayUI>().turnTimeText = MakeText("TurnTime", multiPanel);

        // Waiting screen of the multiplayer search.
        var waitingController = Make("PlayerWaitingScreen", canvas, ui: true).AddComponent<PlayerWaitingScreenController>();
        // The waiting screen is an Image directly under the canvas, not under the
        // PlayerWaitingScreen object, and it starts hidden.
        var waiting = waitingController.waitingScreen = MakeImage("WaitingScreen", canvas, null);
        waiting.gameObject.SetActive(false);
        waitingController.SearchingForPlayer = MakeText("SearchingText", waiting.gameObject);
        Make("Loader", waiting.gameObject, ui: true);
        waitingController.Base = Make("Base", waiting.gameObject, ui: true);
        waitingController.playersRotatingImage = new Image[2];
        waitingController.playersOriginalImage = new Image[2];
        waitingController.Players = new Text[2];
        for (int i = 0; i < 2; i++)
        {
            var slot = Make("Slot" + (i + 1), waiting.gameObject, ui: true);
            waitingController.playersRotatingImage[i] = MakeImage("Searching" + (i + 1), slot, Art("Searching"));
            waitingController.playersOriginalImage[i] = MakeImage("Player" + (i + 1), waiting.gameObject, null);
            MakeImage("Avatar" + (i + 1), waitingController.playersOriginalImage[i].gameObject, null);
            waitingController.Players[i] = MakeText("PlayerName" + (i + 1), waiting.gameObject);
        }
        // Player 1's picture starts visible and player 2's starts hidden, while both searching
        // images stay active under their slots.
        waitingController.playersOriginalImage[1].gameObject.SetActive(false);
        // As the scene's button: the search is cancelled, the waiting screen closes and the level selection is back.
        waitingController.backButton = MakeButton("CancelSearch", waiting.gameObject, () => { uiManager.BackPressedOnPlayerSearchingScreen(); waiting.gameObject.SetActive(false); uiManager.OnPlayButton(); });

        // Arena carousel: five machines 72 degrees apart around the machine parent.
        var selection = Make("MachineSelection");
        var rotateMachine = selection.AddComponent<RotateMachine>();
        rotateMachine.arenaSelectionText = MakeText("ArenaName", levelSelection, "Arena1");
        rotateMachine.machineParent = Make("Machines", selection);
        // Machines sits at z = -MachineRadius, and machine 0 sits at +MachineRadius inside it.
        // Example: -5 + 5 = 0, so the first arena lands at the selection's origin.
        rotateMachine.machineParent.transform.localPosition = new Vector3(0, 0, -MachineRadius);
        rotateMachine.platform = Make("Platform", selection);
        rotateMachine.spotlight = Make("Spotlight", selection);
        rotateMachine.watchVideo = MakeButton("WatchVideo", levelSelection, () => uiManager.PressWatchVideos()).gameObject;
        rotateMachine.watchVideo.SetActive(false); // the carousel starts on arena 1, always open
        MakeButton("ArenaLeft", levelSelection, () => rotateMachine.OnLeftButtonClicked());
        MakeButton("ArenaRight", levelSelection, () => rotateMachine.OnRightButtonClicked());
        // Each MachineController is made with new and given only its Machine object, Arena1 to
        // Arena5.
        rotateMachine.machineController = new MachineController[5];
        for (int i = 0; i < 5; i++)
            rotateMachine.machineController[i] = new MachineController { Machine = MakeMachine(rotateMachine.machineParent, i) };
        Make("Floor", selection).AddComponent<ScreenResolution>();
        Make("Background", selection).AddComponent<SizeController>();

        // The user's balls, and the opponent's at the same places (only one side shows at a time).
        var userBalls = Make("UserBalls", null, false, "UserBalls");
        userBalls.AddComponent<ScreenOrientationInGamePlay>(); // starts with play, after GameManager.Start set portrait
        // AI starts inactive. AIBalls is active itself but stays hidden in the hierarchy until AI
        // is switched on.
        var ai = rotateMachine.AI = Make("AI", null, false);
        var aiBalls = Make("AIBalls", ai, true, "AIBalls");
        var balls = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Ball i and AIBall i share ballX[i]. Only user balls get BounceMe, which is what
            // Host's shoot command looks up, so shoot works on Ball1 to Ball3 only.
            balls[i] = MakeBall("Ball" + (i + 1), userBalls, ballX[i], true);
            MakeBall("AIBall" + (i + 1), aiBalls, ballX[i], false);
        }

        // Game manager.
        var gameManager = Make("GameManager").AddComponent<GameManager>();
        gameManager.timeOverImage = MakeImage("TimeOver", canvas, Art("Time Over"));
        gameManager.timeOverImage.gameObject.SetActive(false);
        gameManager.livesOverImage = MakeImage("LivesOver", canvas, Art("Lives Over"));
        gameManager.livesOverImage.gameObject.SetActive(false);
        gameManager.activityIndicator = MakeImage("ActivityIndicator", canvas, Art("Loading")).gameObject;
        gameManager.activityIndicator.SetActive(false);
        // Unlike the other overlays, the mask is left active.
        gameManager.maskImage = MakeImage("Mask", canvas, null).gameObject;
        gameManager.restartFadeoutScreen = MakeImage("RestartFade", canvas, null).gameObject;
        gameManager.restartFadeoutScreen.SetActive(false);
        gameManager.ballsParent = userBalls;
        gameManager.AIBallsParent = aiBalls;
        gameManager.singlePlayerGameUiPanel = singlePanel;
        gameManager.multiPlayerGameUiPanel = multiPanel;
        gameManager.cameraAnimator = cameraAnimator;
        // The params list gives BonusText two child TextMeshes, BonusIcon and BonusScore, while
        // the other two messages get one each.
        gameManager.BonusTextAnimator = MakeMessage("BonusText", "BonusIcon", "BonusScore");
        gameManager.TextMessageOnBallPortAnimator = MakeMessage("ShotMessage", "ShotText");
        gameManager.bonusScaleAnimator = MakeMessage("DunkSticker", "DunkText");
        // true includes inactive children. It is needed because MakeMessage has already
        // deactivated DunkSticker, and without it the lookup would find nothing.
        gameManager.bonusScaleAnimator.GetComponentInChildren<TextMesh>(true).text = "Dunk!";
        gameManager.allThemeTextures = new Texture[5];
        // The textures are named Arena1 to Arena5, the same names MakeMachine gives the machines.
        for (int i = 0; i < 5; i++) gameManager.allThemeTextures[i] = new Texture { name = "Arena" + (i + 1) };
        gameManager.playerWaitingScreenController = waitingController;

        // Tutorial.
        var tutorialScreen = gameManager.tutorialScreen = Make("Tutorial", canvas, false, ui: true);
        var tutorial = tutorialScreen.AddComponent<TutorialController>();
        tutorial.skipButton = MakeButton("SkipTutorial", tutorialScreen, () => uiManager.PressSkipTutorial()).gameObject;
        tutorial.skip = tutorial.skipButton.AddComponent<Animator>();
        // The tutorial gets the user's three balls, the same objects that Host's shoot drives.
        tutorial.balls = balls;
        tutorial.arrows = new[] { Make("ArrowLeft", tutorialScreen), Make("ArrowMiddle", tutorialScreen), Make("ArrowRight", tutorialScreen) };

        // Network, frame counter and the remaining small components.
        var network = Make("NetworkManager");
        // The PhotonView sits on the same object as RPCHandler and NetworkManager, so all three
        // share one object.
        network.AddComponent<PhotonView>();
        network.AddComponent<RPCHandler>();
        network.AddComponent<NetworkManager>();
        Make("HUDFPS", canvas, ui: true).AddComponent<HUDFPS>();
    }

    #region Parts
    /// <summary>
    /// Machine i sits on the circle at -72 i degrees, so turning the carousel by 72 i brings it to
    /// the front. Child 0 holds the basket (with its target and board), child 1 the lock.
    /// </summary>
    static GameObject MakeMachine(GameObject parent, int index)
    {
        // Example for index 1: the turn is -72 degrees about y. Rotating (0,0,5) gives about
        // (-4.76, 0, 1.55), and the machine takes the same rotation as its facing.
        var machine = Make("Arena" + (index + 1), parent);
        var turn = Quaternion.Euler(0, -72 * index, 0);
        machine.transform.localRotation = turn;
        machine.transform.localPosition = turn * new Vector3(0, 0, MachineRadius);
        // The order of the Make calls fixes child order: BasketHolder is child 0, Lock child 1 and
        // LifeDudctionCollider child 2. Creating Lock first would swap the first two indexes.
        var basket = Make("Basket", Make("BasketHolder", machine));
        basket.transform.localPosition = Constants.BASKET_DEFALUT_POSITION;
        basket.AddComponent<moveTarget>();
        // Target is a trigger of radius 0.15 at the basket's centre. "fake" is a solid sphere of
        // radius 0.2, placed 0.45 up and 0.3 back.
        MakeCollider("Target", basket, Vector3.zero, 0.15f, true);
        MakeCollider("fake", basket, new Vector3(0, 0.45f, -0.3f), 0.2f, false);
        var lockObject = Make("Lock", machine);
        lockObject.AddComponent<LockManager>().lockImage = MakeImage("Arena" + (index + 1) + "Lock", lockObject, Art("Lock")).gameObject;
        // A large trigger of radius 3.5, sitting 4 units below the machine.
        MakeCollider("LifeDudctionCollider", machine, new Vector3(0, -4f, -1.5f), 3.5f, true);
        return machine;
    }

    static void MakeCollider(string tag, GameObject parent, Vector3 position, float radius, bool trigger)
    {
        // The string passed in is used as both the name and the tag, so tags such as "fake" and
        // "LifeDudctionCollider" keep exactly this spelling.
        var go = Make(tag, parent, true, tag);
        go.transform.localPosition = position;
        var collider = go.AddComponent<SphereCollider>();
        collider.radius = radius;
        collider.isTrigger = trigger;
    }

    static GameObject MakeBall(string name, GameObject parent, float x, bool user)
    {
        // Each ball is tagged with its own name, for example "Ball1" or "AIBall2".
        var ball = Make(name, parent, true, name);
        ball.transform.localPosition = new Vector3(x, BallY, BallZ);
        ball.AddComponent<Rigidbody>().mass = BallMass;
        ball.AddComponent<SphereCollider>().radius = 0.1f;
        ball.AddComponent<MeshRenderer>();
        ball.AddComponent<BallController>();
        if (user) ball.AddComponent<BounceMe>();
        Make("Fire", ball).AddComponent<ParticleSystem>();
        return ball;
    }

    static ScoreBoardManager MakeScoreBoard(GameObject panel, string prefix, int turns)
    {
        var board = panel.AddComponent<ScoreBoardManager>();
        board.score = MakeText(prefix + "Score", panel);
        board.opponentScore = MakeText(prefix + "OpponentScore", panel);
        board.lives = MakeText(prefix + "TimeOrLives", panel);
        board.dunksCount = MakeText(prefix + "Dunks", panel);
        board.timeOrLivesImage = MakeImage(prefix + "TimeOrLivesIcon", panel, null);
        board.livesSprite = Art("Lives");
        board.timeSprite = Art("Time");
        // With turns 0 these arrays have length 0, so a loop over them runs no times.
        board.playerScoreBoard = new Text[turns];
        board.opponentScoreBoard = new Text[turns];
        for (int i = 0; i < turns; i++)
        {
            board.playerScoreBoard[i] = MakeText("PlayerTurn" + (i + 1), panel);
            board.opponentScoreBoard[i] = MakeText("OpponentTurn" + (i + 1), panel);
        }
        return board;
    }

    /// <summary>
    /// A message shown over the arena for a moment: an animator whose children hold text meshes.
    /// </summary>
    static Animator MakeMessage(string name, params string[] texts)
    {
        var message = Make(name);
        foreach (var text in texts) Make(text, message).AddComponent<TextMesh>();
        // The message object is deactivated before its Animator is added, and the Animator
        // returned lives on that inactive object.
        message.SetActive(false);
        return message.AddComponent<Animator>();
    }
    #endregion

    #region Helpers
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = null, bool ui = false)
    {
        // ui objects get a RectTransform when they are created, instead of a plain Transform.
        var go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (tag != null) go.tag = tag;
        // With false as the second argument, SetParent keeps the child's local position and
        // rotation rather than its world ones. Positions set after Make are therefore relative to
        // the parent.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // Activity is set after parenting. An object made active under an inactive parent is still
        // not active in the hierarchy.
        go.SetActive(active);
        return go;
    }

    static Text MakeText(string name, GameObject parent, string text = "")
    {
        // The default text is empty, and Host's show skips empty texts, so an unfilled label
        // prints nothing.
        var label = Make(name, parent, ui: true).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image MakeImage(string name, GameObject parent, Sprite sprite)
    {
        var image = Make(name, parent, ui: true).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    static Button MakeButton(string name, GameObject parent, Action onClick)
    {
        // A button's image has no sprite, so Host's show never prints it as a picture. It still
        // appears in the "buttons" list while interactable.
        var image = MakeImage(name, parent, null);
        var button = image.gameObject.AddComponent<Button>();
        // The Action is wrapped in a lambda so that it can be added as a listener to onClick.
        button.onClick.AddListener(() => onClick());
        return button;
    }

    static Toggle MakeToggle(string name, GameObject parent)
    {
        return Make(name, parent, ui: true).AddComponent<Toggle>();
    }

    /// <summary>
    /// A blank placeholder for a picture of the game's art, known by its name.
    /// </summary>
    static Sprite Art(string name) { return new Sprite { name = name }; }

    /// <summary>
    /// Sets a field the scene holds for a script, private ones too ([SerializeField]).
    /// </summary>
    static void Set(object target, string field, object value)
    {
        // GetField returns null for a name that does not exist, and calling SetValue on it then
        // throws. A misspelled field therefore stops the scene load at this line.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
    #endregion
}
