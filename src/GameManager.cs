/*
 * Runs one basketball-shooting match scene as a single MonoBehaviour. Start resets the shared
 * counters, moves from LevelSelection to MainMenu, and subscribes to UI, swipe, network and
 * waiting-screen events. GameStateChange records each state and decides which ads to show or hide.
 * A tap after theme selection either starts single-player at once or opens the waiting screen and
 * joins a random room. OnSecondPlayerConnected fills the opponent slot with the remote player or a
 * randomly named AI, and StartGamePlay resets the scoreboard, textures the balls and starts the
 * once-a-second timer. The CurrentTurn setter counts each side's turns in static Constants fields
 * and calls GameOver after a side's sixth turn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Linq;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Backing field for CurrentTurn. OnSecondPlayerConnected writes this field directly, which
    /// skips the setter's turn counting. StartGameAfterPlayerJoined later passes the value through
    /// the setter once play has begun.
    /// </summary>
    private ShootTurn currentTurn;
    private int totalsTurns = 0;

    #region Private Variables...
    private const int MESSAGE_ANIMATION_INDEX = 0;
    private const int BONUS_ANIMATION_INDEX = 2;
    private const int LOST_LIFE_ANIMATION = 1;
    private const float valueToSmoothfilling = 36f;
    private const float filledImage = 1.0f;//Replaces MAX_VALUE for image fill amount
    private const float emptyImage = 0.0f;//Replaces MIN_VALUE for image fill amount
    #endregion

    #region Public variables....
    public Image timeOverImage;//Image to transition when time over in single player mode.
    public Image livesOverImage;
    public GameObject activityIndicator;
    public GameObject maskImage;//Image to use as mask on game over.
    /// <summary>
    /// Read by StartInvoke and CancelInvokes. ARCADE never starts TimeDecrementer, and every other
    /// type does once the tutorial is complete.
    /// </summary>
    public static GameType CurrentGameType;
    #endregion

    #region Delegates...
    public delegate void ChangeTheme(int index);//Delegate declaration to change theme.
    public delegate void TapDetect();
    /// <summary>
    /// Raised when play begins, from SettingsAfterThemeSelection, PlaySinglePlayerForFirstTime and
    /// StartFadeOutPlayerWaitingmage.
    /// </summary>
    public static event TapDetect OnGameStart;//Tap Detect event
    /// <summary>
    /// Raised first inside GameOver, before the shot counters are reset and the game-over screen is
    /// shown.
    /// </summary>
    public static event TapDetect OnGameOver;//Tap Detect event
    /// <summary>
    /// Raised by SetActiveScoreBoard after the panels have been switched for the current mode.
    /// </summary>
    public static event TapDetect OnShowScoreboard;//Tap Detect event
    /// <summary>
    /// The argument is a theme index. It is a random 0 to 4 for an AI opponent, or the remote
    /// player's THEME_INDEX custom property.
    /// </summary>
    public static event ChangeTheme OnChangeTheme;//Change theme event
    #endregion

    #region Varibale for Singleton Purpose...
    private GameState curState;
    /// <summary>
    /// The setter only stores the value. GameStateChange stores it and also drives ads, while
    /// GameOver assigns it directly, so the ad handling for the GameOver case does not run from
    /// there.
    /// </summary>
    public GameState CurState { get { return curState; } set { curState = value; } }//Game State
    /// <summary>
    /// Filled lazily by GetInstance from the scene.
    /// </summary>
    private static GameManager instance = null;//Singleton instance object
    #endregion

    #region ScoreBoard Objects...
    /// <summary>
    /// ResetLivesAndTime replaces this with a new ScoreBoard on every call. The new one is bound to
    /// the ScoreBoardManager on the panel that matches the current mode.
    /// </summary>
    public ScoreBoard scoreBoard;//Singleton Scoreboard object for player.
    /// <summary>
    /// Replaced only by ResetScoreForAIMachine, and only in two-player mode.
    /// </summary>
    public ScoreBoard scoreboardAI;//Singleton Scoreboard object for ai.
    #endregion

    #region GameObjects...
    /// <summary>
    /// The CurrentTurn setter switches this and AIBallsParent so that only the shooting side's
    /// balls are visible.
    /// </summary>
    public GameObject ballsParent;
    /// <summary>
    /// Its first three children are passed to the ArtificalIntelligence constructor in
    /// SetActiveBalls, so it needs at least three.
    /// </summary>
    public GameObject AIBallsParent;
    public GameObject multiPlayerGameUiPanel;
    public GameObject singlePlayerGameUiPanel;
    #endregion

    #region ----Game Settings Configuration----            
    public static GameThemes CurSelectedTheme;
    #endregion

    #region Animator Objecst...
    public Animator BonusTextAnimator;//Bonus animator
    public Animator TextMessageOnBallPortAnimator;//Bonus animator
    public Animator bonusScaleAnimator;//Bonus animator
    public Animator cameraAnimator;//Bonus animator
    #endregion

    #region Texture Array for themes Of NBA Ball...
    /// <summary>
    /// Indexed by (int)CurSelectedTheme in SetActiveBalls, so its length must exceed the largest
    /// theme value used.
    /// </summary>
    public Texture[] allThemeTextures;//Texture array.
    #endregion

    private GameObject ballType;//Ball type to merge objects...
    private InAppPurchaseManager inAapPurchaseManager;
    private ArtificalIntelligence artificalIntelligence;
    /// <summary>
    /// Set by PlayMultiPlayerOrAI. It decides whether OnSecondPlayerConnected invents an opponent
    /// and whether the AI throw coroutine runs.
    /// </summary>
    public static SecondPlayerType currentSecondPlayerType = SecondPlayerType.AI; 
    private float[] basketPosition = new float[] { 0, 0.3f, -0.3f };//Basket position for AI machince.
    /// <summary>
    /// PlayAnimationToShowMessage picks an index from 0 to 2. The same index also selects the
    /// message sound, so text and sound stay paired by position.
    /// </summary>
    private string[] textMessgaes = new string[] { "Nice Shot", "Great", "Awesome" };
    /// <summary>
    /// OnSecondPlayerConnected splits this list at index 24. Image indexes 0 and 1 draw a name from
    /// index 24 to the end, and image indexes 2 to 4 draw from the first 24 entries.
    /// </summary>
    private string[] RandomAIName= new string[] {"Lashaya", "Deliza", "Ketria", "Carrina", "Latavia", "Rynnelle", "Verniqua", "Coleen", "Trashae", "Yasmin",
        "Natalia", "Odeta", "Bożena", "Malwina", "Marlena", "Linnea", "Greta", "Veronika", "Raffaela", "Yvonne", "Brigitte", "Abraham", "Susanna", "Casey", "Adam", "Charles",
        "Clive", "Daniel", "Badri", "David", "Mubashshir", "Mashal", "Naseer", "Derwin", "Rushdi", "Dominic", "Donald", "Drake", "Nishi", "Ashqar", "Elbert", "Elvis", "Ernest",
        "Ethan", "Farley", "Fleming", "Fletcher", "Jihaad", "Freeman", "Malcolm", "Marcus", "Mark", "Martin", "Matthew", "Michael", "Morgan", "Morris", "Nigel", "Ricky",
        "Galileo", "Owen", "Samuel", "Scott", "Sabele", "Johann", "Shawn", "Sidney", "Simon", "Spencer", "Edward", "Stanley", "Stephen", "Thomas", "Raphael", "Nicholas",
        "Tony", "Raphael", "Vaughan", "Victor", "Walton", "Warren", "Wilbur", "Roger", "Perry", "Philip", "Ralph", "Raymond", "Brenden", "Roger", "Ross", "Roswell", "Gabriel",
        "Edward", "Galvin", "Gardner", "George", "Gifford", "Gilbert", "Giles", "Glenn", "Graham", "Grant", "Callum", "Hale", "Hardy", "Harley", "Joey", "Henry", "Howard",
        "Blake", "Harvey"  };

    public PlayerWaitingScreenController playerWaitingScreenController;

    /// <summary>
    /// Being private stops other code from constructing a GameManager with new. The working
    /// instance is the component found in the scene.
    /// </summary>
    private GameManager()
    {
    }

    #region Get Instance....
    /// <summary>
    /// The first call searches the scene with FindObjectOfType and caches the result. Later calls
    /// return the cache. If no GameManager exists, it returns null and searches again on the next
    /// call.
    /// </summary>
    public static GameManager GetInstance()
    {
        //Find the end instance of this class.
        if (instance == null)
        {
            instance = FindObjectOfType<GameManager>();
        }
        return instance;
    }
    #endregion

    #region Restore purchases...
    //Check for restore purchases.
    private void CheckForRestore()
    {
        // inAapPurchaseManager is created in CreateObjectsOfClasses during Start, so these
        // purchase calls depend on Start having already run.
        inAapPurchaseManager.CheckForRestore();
    }

    //Start the restore again.
    private void AgainStartRestorePurchase()
    {
        inAapPurchaseManager.Restore();
    }

    //Restart the purchase.
    private void RestartPurchase()
    {
        inAapPurchaseManager.RestartPurchase();
    }
    #endregion

    #region Variable Declaration...
    void Start()
    {
        //Initialize the base variables.
        Application.runInBackground = true;
        // Both turn indexes restart at 0, so the first CurrentTurn assignment in gameplay raises
        // the matching index to 1.
        Constants.FirstPlayerTurnIndex = 0;
        Constants.SecondPlayerTurnIndex = 0;
        Constants.BUFFER_TIME_START = false;

        SoundManager.instance.PlayBackgroundSound();
        Application.targetFrameRate = 60;
        Leaderboard.EnableLeaderboard();
        // Every Start passes through LevelSelection, which hides the banner. If the tutorial is
        // not complete, the state stays there, because only the branch below moves on to MainMenu.
        GameStateChange(GameState.LevelSelection);
        totalsTurns = 0;
        //Show ads when tutorial is not played.
        if (PreferenceManager.IsTutorialComplete)
        {
            // When GetNoAdd returns 0 and this is the first run since launch, the activity
            // indicator is shown and MainMenu is delayed 4 seconds. Otherwise MainMenu is entered
            // at once.
            if (AdsUtility.GetInstance().GetNoAdd() == 0 && Constants.PlayingFirstTimeAfterQuit)
            {
                // Cancelling first leaves at most one pending WaitToCacheAds.
                CancelInvoke("WaitToCacheAds");
                Showindicator();
                Invoke("WaitToCacheAds", 4f);
            }
            else
            {
                WaitToCacheAds();
            }
        }
        // The purchase manager must exist before any restore or purchase call reaches it.
        CreateObjectsOfClasses();
        Screen.orientation = ScreenOrientation.Portrait;
        // Subscribing happens before PlayTutorial because PlayTutorial can call
        // SettingsAfterThemeSelection directly.
        EventAtteched();
        // Hides both panels before PlayTutorial runs. Running it afterwards would hide the panel
        // that a tutorial single-player start turns on through SetActiveScoreBoard.
        SettingsOnStart();
        PlayTutorial();
    }

    //Create objects...
    public void CreateObjectsOfClasses()
    {
        Debug.Log("inAapPurchaseManager" + inAapPurchaseManager);
        // The manager is created only once, so later calls keep the same purchase manager.
        if (inAapPurchaseManager == null)
        {
            inAapPurchaseManager = new InAppPurchaseManager();
            Debug.Log("ObjectCreated" + inAapPurchaseManager);
        }
    }

    //Settings after OnStart.
    private void SettingsOnStart()
    {
        multiPlayerGameUiPanel.SetActive(false);
        singlePlayerGameUiPanel.SetActive(false);
    }

    //Show Indicator....
    public void Showindicator()
    {
        activityIndicator.SetActive(true);
    }

    //Hide Indicator....
    public void HideIndicator()
    {
        activityIndicator.SetActive(false);
    }

    //Wait for ads to get cached...
    private void WaitToCacheAds()
    {
        // Hides the indicator shown in Start and enters MainMenu, which runs the main-menu ad
        // logic.
        HideIndicator();
        GameStateChange(GameState.MainMenu);
    }

    //Sign up for events....
    private void EventAtteched()
    {
        // These are static events, so OnDisable removes exactly the same seven handlers. Otherwise
        // a disabled manager would stay subscribed.
        UIManager.onRestartPressed += SettingsAfterRestart;
        UIManager.onPausePressed += SettingsAfterPausePressed;
        UIManager.onResumePressed += SettingsAfterResumePressed;
        UIManager.onBackPressed += SettingsAfterBackPressedOnSearchingScreen;
        SwipeManager.OnTapDetect += SettingsAfterThemeSelection;
        NetworkManager.onPlayerConnected += OnSecondPlayerConnected;
        PlayerWaitingScreenController.onScreenFadeOut += StartGameAfterPlayerJoined;
    }

    private void OnDisable()
    {
        UIManager.onRestartPressed -= SettingsAfterRestart;
        UIManager.onPausePressed -= SettingsAfterPausePressed;
        UIManager.onResumePressed -= SettingsAfterResumePressed;
        UIManager.onBackPressed -= SettingsAfterBackPressedOnSearchingScreen;
        SwipeManager.OnTapDetect -= SettingsAfterThemeSelection;
        NetworkManager.onPlayerConnected -= OnSecondPlayerConnected;
        PlayerWaitingScreenController.onScreenFadeOut -= StartGameAfterPlayerJoined;
    }

    private void DestroyAds()
    {
    }

    //Game state changed.
    public void GameStateChange(GameState gameState)
    {
        CurState = gameState;
        // The switch reads the field just assigned, so it always acts on the new state.
        switch (curState)
        {
            case GameState.MainMenu:
                Debug.Log("ShowAdmobMainMenu" + Constants.PlayingFirstTimeAfterQuit + "FirstTime" + PreferenceManager.PlayedForFirstTime);
                // HomeAd reads the two first-run flags before the next lines clear them. The
                // main-menu interstitial can therefore appear at most once per launch.
                HomeAd();
                Constants.PlayingFirstTimeAfterQuit = false;
                PreferenceManager.PlayedForFirstTime = false;
                break;

            case GameState.GameOver:
                Debug.Log("ShowChartBoostOnGameOver=" + gameOverCount);
                // The count is raised before the check and reset to 0 when it hits 3. This gives
                // an interstitial on every third GameOver state change, for example counts 1, 2, 3
                // show it at 3 and the next is at the following 3. The banner is shown every time.
                gameOverCount++;
                AdsHandler.GetInstance().ShowAdMob();
                if (gameOverCount % 3 == 0)
                {
                    Debug.Log("gameOverAd");
                    AdsHandler.GetInstance().ShowChartboostGameover();
                    gameOverCount = 0;
                }
                break;

            case GameState.SearchingScreen:
                AdsHandler.GetInstance().ShowAdMob();
                break;

            // Any state without its own case, such as LevelSelection or GamePlay, hides the
            // banner.
            default:
                Debug.Log("Ads Hide");
                AdsHandler.GetInstance().HideAdMob();
                break;
        }
    }

    //Show Admob on main menu.
    private void HomeAd()
    {
        // Before the tutorial is complete, the main menu shows no ads. After it, the banner shows.
        // The interstitial is added only on a launch that is not the app's very first
        // (PlayedForFirstTime false) and is the first main-menu visit since launch.
        if (PreferenceManager.IsTutorialComplete)
        {
            AdsHandler.GetInstance().ShowAdMob();//Show Admob banner
            Debug.Log("CurrentState"+ CurState+ "FirstTime" + PreferenceManager.PlayedForFirstTime + "firstTimeAfterQuit=+" + Constants.PlayingFirstTimeAfterQuit);
            if (!PreferenceManager.PlayedForFirstTime && Constants.PlayingFirstTimeAfterQuit)
            {
                Debug.Log("ShowChartBoostOnMainMenu" + Constants.PlayingFirstTimeAfterQuit);
                AdsHandler.GetInstance().ShowChartboostMainMenu();//show Chartboost
            }
        }
        else
        {
            AdsHandler.GetInstance().HideAdMob();// Hide banner
        }
    }

    //Settings after zoom animation to start game with either ai, vs person.
    public void SettingsAfterThemeSelection()
    {
        // Two-player path. Any AI throw chain left from an earlier match is stopped, and the local
        // name is put on the waiting screen before searching. Offline, a retry popup appears
        // instead of a room search.
        if (!Constants.singlePlayer)
        {
            StopCoroutine("ThroughBallByAI");
            SetFirstPlayerName();
            playerWaitingScreenController.ShowWaititngScreen();
            if (InternetReachability.isConnected())
            {
                Debug.Log("Alex Sample");
                NetworkManager.JoinOrCreateRandomRoom();
                // SearchingScreen shows the banner while waiting for an opponent.
                GameStateChange(GameState.SearchingScreen);
            }
            else
            {
                ShowNoInternetConnection();
            }
        }
        else
        {
            // Single-player path. The GamePlay state is set first, which hides the banner, then
            // OnGameStart is raised. On a first play of each mode, the actual start waits for the
            // popup callback, and its flag is cleared so that popup appears only once.
            GameStateChange(GameState.GamePlay);
            maskImage.SetActive(false);
            OnGameStart();

            //Show popup for user who plays first time,
            if (CurrentGameType == GameType.TIME_TRIAL && PreferenceManager.PlayedFirstTimeSinglePlayer
            && PreferenceManager.IsTutorialComplete)
            {
                PopUpController.instance.ShowPopUpmessage(Constants.TARGET_FOR_TIMETRAIL,
                MessageButtonType.Ok, PlaySinglePlayerForFirstTime, Constants.TIME_TRAIL);
                PreferenceManager.PlayedFirstTimeSinglePlayer = false;
            }
            else if (CurrentGameType == GameType.ARCADE && PreferenceManager.PlayedFirstTimeSinglePlayerArcade
            && PreferenceManager.IsTutorialComplete)
            {
                PreferenceManager.PlayedFirstTimeSinglePlayerArcade = false;
                PopUpController.instance.ShowPopUpmessage(Constants.TARGET_FOR_ARCADE,
                MessageButtonType.Ok, PlaySinglePlayerForFirstTime, Constants.ARCADE);
            }
            else
            {
                StartGamePlay();
            }
            // SetActiveScoreBoard switches the panels by mode and calls ResetLivesAndTime again,
            // so lives, time and scores are reset a second time after StartGamePlay.
            SetActiveScoreBoard();
        }
    }

    //Play single player for first time
    public void PlaySinglePlayerForFirstTime(PressedButtonType buttonType)
    {
        // Only a YES press starts play. Any other value leaves the round unstarted, although the
        // state is already GamePlay.
        if (buttonType == PressedButtonType.YES)
        {
            OnGameStart();
            StartGamePlay();
        }
    }

    //Wrong shot by user in tutorial.
    public void WrongShotByUser()
    {
        // These tutorial hooks require tutorialScreen to carry a TutorialController.
        tutorialScreen.GetComponent<TutorialController>().ThroughBallInWrongDirection();
    }

    //Correct shot by User.
    public void CorrectShotByUser()
    {
        tutorialScreen.GetComponent<TutorialController>().OnCompletionTutorialState();
    }

    //Active arrow.
    public void SetActiveArrow()
    {
        tutorialScreen.GetComponent<TutorialController>().SetActiveArrow();
    }

    //Settings after searching screen back pressed.
    private void SettingsAfterBackPressedOnSearchingScreen()
    {
        // Backing out of the search cancels any pending WaitForAnotherPlayer call. It hides both
        // ball sets and the two-player panel, and brings the mask back.
        CancelInvoke("WaitForAnotherPlayer");
        AIBallsParent.SetActive(false);
        ballsParent.SetActive(false);
        multiPlayerGameUiPanel.SetActive(false);
        maskImage.SetActive(true);
    }

    //Active scoreboard...
    private void SetActiveScoreBoard()
    {
        // The scoreboard is rebuilt before the event so listeners see the new one.
        SetScoreBoard();
        OnShowScoreboard();
    }

    //Restore purchaes...
    public void PressRestore()
    {
        inAapPurchaseManager.Restore();
    }

    //Purchase no ads...
    public void PurchaseNoAds()
    {
        Debug.LogError("PurchaseStart");
        inAapPurchaseManager.Purchase(Constants.REMOVE_ADS_ID);
    }
    #endregion

    #region Fade out black image and start game after wait the player.
    //Start fate out black image after player pressed the searching player.
    public void StartFadeOutPlayerWaitingmage()
    {
        // Sets GamePlay before raising OnGameStart. StartGamePlay itself runs later, in
        // StartGameAfterPlayerJoined, when the waiting screen raises onScreenFadeOut.
        Debug.LogError("StartFadeOuting");
        maskImage.SetActive(false);
        GameStateChange(GameState.GamePlay);
        OnGameStart();
        playerWaitingScreenController.StartFadeOutBlackImage();
        PopUpController.instance.NoPressed();
    }

    //Restructure level
    private void StartGameAfterPlayerJoined()
    {
        // StartGamePlay resets both turn indexes to 0 before the turn is assigned. Assigning
        // through the CurrentTurn property then raises the active side's index to 1 and shows the
        // turn alert.
        StartGamePlay();                                                        //Start game
        if (!Constants.singlePlayer)
        {
            if (currentSecondPlayerType == SecondPlayerType.AI)
            {
                // Against the AI, the local player always shoots first.
                CurrentTurn = ShootTurn.FirstPlayerTurn;                        // Set turn...
            }
            else
            {
                // Against a person, the turn chosen in OnSecondPlayerConnected is applied through
                // the setter.
                CurrentTurn = currentTurn;
            }
        }
    }

    //Set first player name to show on searching screen....
    private void SetFirstPlayerName()
    {
        playerWaitingScreenController.SetPlayerName(PreferenceManager.PlayerName, 0, PreferenceManager.PlayerImageIndex);
    }

    //Fade out black image and show scoreboard, start game.
    private void OnSecondPlayerConnected(PhotonPlayer player)
    {
        // AI opponent: the theme and the avatar index are drawn independently from 0 to 4, since
        // Random.Range with int bounds excludes the upper bound. For example, image index 1 takes
        // a name from index 24 onward, and image index 3 takes one from index 0 to 23.
        if (currentSecondPlayerType == SecondPlayerType.AI)
        {
            if (OnChangeTheme != null)
            {
                OnChangeTheme(UnityEngine.Random.Range(0, 5));
            }
            Constants.SECOND_PLAYER_IMAGE_INDEX = UnityEngine.Random.Range(0, 5);
            if (Constants.SECOND_PLAYER_IMAGE_INDEX < 2)
            {
                //Show image from randon using image index.
                Constants.secondPlayerName = RandomAIName[UnityEngine.Random.Range(24, RandomAIName.Length)];
            }
            else
            {
                //Show image from randon using image index.
                Constants.secondPlayerName = RandomAIName[UnityEngine.Random.Range(0, 24)];
            }
            playerWaitingScreenController.SetPlayerName(Constants.secondPlayerName, 1, Constants.SECOND_PLAYER_IMAGE_INDEX);
        }
        else
        {
            //Set index on player connected.
            if (OnChangeTheme != null)
            {
                // The remote player's theme and avatar indexes are read from its Photon custom
                // properties and cast to int.
                OnChangeTheme((int)player.customProperties[Constants.THEME_INDEX]);//change game theme                
            }

            Constants.secondPlayerName = player.name;
            // When the remote player is the master client, the local player shoots second.
            // Otherwise the local player shoots first, so the two devices start on opposite turns.
            if (player.isMasterClient)
            {
                currentTurn = ShootTurn.SecondPlayerTurn;
            }
            else
            {
                currentTurn = ShootTurn.FirstPlayerTurn;
            }
            Constants.SECOND_PLAYER_IMAGE_INDEX = (int)player.customProperties[Constants.AVATAR_INDEX];
            playerWaitingScreenController.SetPlayerName(player.name, 1, Constants.SECOND_PLAYER_IMAGE_INDEX);
        }
        // Runs for both AI and remote opponents, so the scoreboard is rebuilt and OnShowScoreboard
        // raised either way.
        SetActiveScoreBoard();
    }
    #endregion

    #region Reset timer and live
    //Reset lives and time.
    public void ResetLivesAndTime()
    {
        // Picks the panel by mode and binds a fresh ScoreBoard to its ScoreBoardManager. Then it
        // restores turn indexes, scores, lives, time and dunks to their starting values.
        if (!Constants.singlePlayer)
        {
            scoreBoard = new ScoreBoard(multiPlayerGameUiPanel.GetComponent<ScoreBoardManager>());
        }
        else
        {
            scoreBoard = new ScoreBoard(singlePlayerGameUiPanel.GetComponent<ScoreBoardManager>());
        }

        //Set Constants on lives and time.
        Constants.FirstPlayerTurnIndex = 0;
        Constants.SecondPlayerTurnIndex = 0;
        scoreBoard.Score = 0;
        scoreBoard.OpponentScore = 0;
        scoreBoard.Lives = Constants.LIVES_FOR_ARCADE;
        scoreBoard.Time = Constants.TIME_FOR_TIME_TRAIL;
        scoreBoard.Dunks = 0;

        // Clearing this makes the next SetActiveBalls build a new ArtificalIntelligence.
        Constants.IS_AI_OBJECT_CREATED = false;
        Constants.isBallCompltedItsTurn = true;
    }

    //REset AI Score
    public void ResetScoreForAIMachine()
    {
        // Only two-player mode has an AI scoreboard. Its own Score is left at the new object's
        // initial value, and only OpponentScore is set.
        if (!Constants.singlePlayer)
        {
            scoreboardAI = new ScoreBoard(multiPlayerGameUiPanel.GetComponent<ScoreBoardManager>());
            scoreboardAI.OpponentScore = 0;
            scoreboardAI.Lives = Constants.LIVES_FOR_ARCADE;
            scoreboardAI.Time = Constants.TIME_FOR_TIME_TRAIL;
            scoreboardAI.Dunks = 0;
        }
    }

    //Settings after restart..
    private void SettingsAfterRestart()
    {
        // Stops the decrementers and any fade in progress, then resets the turn counters and the
        // AI flag. In two-player mode nothing below restarts play.
        CancelInvokes();
        Constants.FirstPlayerTurnIndex = 0;
        Constants.SecondPlayerTurnIndex = 0;
        Constants.BUFFER_TIME_START = false;
        Constants.IS_AI_OBJECT_CREATED = false;
        CancelInvoke("RestartScreenFadeOut");
        restartFadeoutScreen.SetActive(false);
        if (Constants.singlePlayer)
        {
            // BUFFER_TIME_START stays true during the fade. That blocks AI throws and relayed
            // shots until RestartScreenFadeOut clears it.
            Constants.BUFFER_TIME_START = true;
            restartFadeoutScreen.GetComponent<Image>().color = new Color(restartFadeoutScreen.GetComponent<Image>().color.r, restartFadeoutScreen.GetComponent<Image>().color.g, restartFadeoutScreen.GetComponent<Image>().color.b, 0.8f);
            Debug.LogError("SettingsAfterRestart" + restartFadeoutScreen.GetComponent<Image>().color.a);
            restartFadeoutScreen.SetActive(true);
            // Starts from alpha 0.8 after a 1 second delay and removes 1/255 per tick. That is
            // roughly 0.8 × 255 ≈ 204 ticks, each scheduled 0.01 s apart.
            InvokeRepeating("RestartScreenFadeOut", 1.0f, 0.01f);
            GameStateChange(GameState.GamePlay);
            ResetLivesAndTime();
        }
    }

    //Restart screen fadeout amount.
    private void RestartScreenFadeOut()
    {
        // Below one 8-bit alpha step, the screen counts as faded. The repeat is cancelled, the
        // overlay hidden, the buffer cleared and gameplay started.
        if (restartFadeoutScreen.GetComponent<Image>().color.a < 1.0f / 255)
        {
            Debug.LogError("RestartScreenFadeOut");
            CancelInvoke("RestartScreenFadeOut");
            restartFadeoutScreen.SetActive(false);
            Constants.BUFFER_TIME_START = false;
            StartGamePlay();
        }
        Color color = restartFadeoutScreen.GetComponent<Image>().color;      //Lower the alpha by one step
        color.a -= 1.0f / 255;
        restartFadeoutScreen.GetComponent<Image>().color = color;
    }
    #endregion

    #region Change turns after ball destoryed.
    #region Change ball turn....
    //Get set current ball turn.
    public ShootTurn CurrentTurn
    {
        // Every assignment sets BUFFER_TIME_START, and StartCounter clears it. Turn counting and
        // GameOver checks run only in the GamePlay state, so assignments made in other states only
        // store the value.
        get
        {
            return currentTurn;
        }
        set
        {
            currentTurn = value;
            Constants.BUFFER_TIME_START = true;
            if (CurState == GameState.GamePlay)
            {
                if (CurrentTurn == ShootTurn.FirstPlayerTurn)
                {
                    //Set first turn of the player.
                    Constants.FirstPlayerTurnIndex++;
                    // The index is raised before the check, so turns 1 to 5 play and the sixth
                    // assignment ends the game. For example, an index of 5 becomes 6, which is
                    // greater than 5, and GameOver runs.
                    if (Constants.FirstPlayerTurnIndex > 5)
                    {
                        GameOver();                                                 //GameOver()
                    }
                    else
                    {
                        // The row is the turn index minus one, so turn 1 writes row 0.
                        GetInstance().scoreBoard.SetScore(0, Constants.FirstPlayerTurnIndex - 1, 0, ScoreBoard.playerType.FIRST_PLAYER);
                        ballsParent.SetActive(true);
                        AIBallsParent.SetActive(false);
                        UIManager.Instance.ShowWhoseTurnNow((int)CurrentTurn);                    // Show whose turn alert.
                        // A human turn stops the AI throw chain so the AI cannot shoot out of
                        // turn.
                        if(currentSecondPlayerType == SecondPlayerType.AI){
                        StopCoroutine("ThroughBallByAI");
                        }
                    }
                }
                else
                {
                    //Set turn for second turn...
                    Constants.SecondPlayerTurnIndex++;
                    // The second side is counted separately with the same five-turn limit. Its AI
                    // throws start in StartCounter, not here.
                    if (Constants.SecondPlayerTurnIndex > 5)
                    {
                        GameOver();
                    }
                    else
                    {
                        GetInstance().scoreBoard.SetScore(0, Constants.SecondPlayerTurnIndex - 1, 0, ScoreBoard.playerType.OPPONENT);
                        ballsParent.SetActive(false);
                        AIBallsParent.SetActive(true);
                        UIManager.Instance.ShowWhoseTurnNow((int)CurrentTurn);                    // Show whose turn alert.
                    }
                }
            }
        }
    }

    //Start counter to start the another turn of the player.
    public void StartCounter()
    {
        // Clears the buffer set by the CurrentTurn setter, which lets shots count again. On the
        // AI's turn, it also starts the throw chain and then starts the two-player timer.
        Constants.BUFFER_TIME_START = false;
        if (currentSecondPlayerType == SecondPlayerType.AI && CurrentTurn == ShootTurn.SecondPlayerTurn)
        {
            StartCoroutine("ThroughBallByAI");
        }
        multiPlayerGameUiPanel.GetComponent<MultiplayerGamePlayUI>().StartTimer();
    }

    //Change the player turn.
    public void ChangeTurnWhenTimeOver()
    {
        // Switching on timeout is left to MultiplayerGamePlayUI.
        multiPlayerGameUiPanel.GetComponent<MultiplayerGamePlayUI>().SwitchTurn();
    }
    #endregion

    //Arcade mode selected...
    public void ArcadeModeSelected()
    {
        // Both mode selections only reset the scoreboard. The mode itself is held in
        // CurrentGameType.
        ResetLivesAndTime();
    }

    //Time Trail mode selected...
    public void TimeTrailModeSelected()
    {
        ResetLivesAndTime();
    }

    //Cancel all the invokes on pause pressed.
    private void SettingsAfterPausePressed()
    {
        // Only the repeating decrementer for the current game type is stopped.
        CancelInvokes();
    }

    //RE count when resume button pressed...
    private void SettingsAfterResumePressed()
    {
        // Resuming re-applies the ball textures and restarts the timer, for non-ARCADE modes after
        // the tutorial.
        SetActiveBalls();
        StartInvoke();
    }
    #endregion

    #region ---- BONUS Animation----

    public void SetBallType(GameObject _ballType)
    {
        ballType = _ballType;
    }

    public void SetActiveBonusAnimation(bool dunkStatus,string score, string time, bool timeStatus)
    {
        PlayBonusAnimation(BonusTextAnimator, dunkStatus,score,time,timeStatus);
    }

    //Bonus animation show it for few frames.
    private void PlayBonusAnimation(Animator animator, bool dunkStatus,string score ,string time, bool timeStatus)
    {
        // The score text goes to the TextMesh on child index 1, so the animator object needs at
        // least two children. ScaleDown hides it after 1.4 s.
        animator.gameObject.SetActive(true);

        animator.gameObject.transform.GetChild(1).GetComponent<TextMesh>().text = score;
        StartCoroutine(ScaleDown(animator));
    }

    //Scale down after few seconds...
    private IEnumerator ScaleDown(Animator bonusAnimator)
    {
        // Each call waits 1.4 s and then deactivates. A new activation within 1.4 s of the
        // previous one is hidden when the earlier coroutine finishes.
        yield return new WaitForSeconds(1.4f);
        bonusAnimator.gameObject.SetActive(false);
    }
    #endregion

	#region ---- Animation for bonus texts ----

	public void WaitForAnotherPlayer()
    {
        Debug.Log("Call ta end wait ch agyi");
        // When in a room and online, this falls back to an AI opponent. The room is closed first
        // if fewer than two players are in it. When offline or not in a room, the retry popup is
        // shown instead.
        if (PhotonNetwork.room != null && InternetReachability.isConnected())
        {
            if (PhotonNetwork.room.playerCount < 2)
            {
                NetworkManager.CLoseRoom();
            }
            PlayMultiPlayerOrAI(SecondPlayerType.AI);
        }
        else
        {
            ShowNoInternetConnection();
        }
    }

    public void ShowNoInternetConnection()
    {
        // Stops the search before showing the popup, so the search is not running behind the
        // popup.
        playerWaitingScreenController.StopSearchingPlayer();
        PopUpController.instance.ShowPopUpmessage(Constants.NO_INTERNET_CONNECTION, MessageButtonType.Retry, NointernetConnectionInMultiplayer, string.Empty);
    }

    public void NointernetConnectionInMultiplayer(PressedButtonType buttonType)
    {
        switch (buttonType)
        {
            case PressedButtonType.YES:
                // YES while online restarts through UIManager. YES while offline shows the popup
                // again after 0.5 s, looping until the device is online. NO does nothing, so the
                // search stays stopped.
                if (InternetReachability.isConnected())
                {
                    CancelInvoke("ShowNoInternetConnection");
                    UIManager.Instance.PressRestart();
                }
                else
                {
                    Invoke("ShowNoInternetConnection", 0.5f);
                }

                break;

            case PressedButtonType.NO:

                break;
        }
    }

    public void SetActiveBonusTextAnimation()
    {
        PlayAnimationToShowMessage(TextMessageOnBallPortAnimator);// Show great or nice or awesome animation.
    }

    //Bonus text message animation.
    private void PlayAnimationToShowMessage(Animator animator)
    {
        animator.gameObject.SetActive(true);
        // Random.Range with ints gives 0, 1 or 2. "Great" is placed at x 0.15 and the other two
        // messages at x 0.3.
        int random = UnityEngine.Random.Range(0, 3);
        if (textMessgaes[random] == "Great")
        {
            animator.gameObject.GetComponentInChildren<TextMesh>().transform.localPosition = new Vector3(0.15f, 1.29f, 0);
        }
        else
        {
            animator.gameObject.GetComponentInChildren<TextMesh>().transform.localPosition = new Vector3(0.3f, 1.29f, 0);
        }
        SoundManager.instance.PlayMessageSound(random);
        animator.gameObject.GetComponentInChildren<TextMesh>().text = textMessgaes[random];
        StartCoroutine(ScaleDown(animator));
    }



    public void SetActiveBonusStickerScaleAnimation()
    {
        // Both sticker methods show the same bonusScaleAnimator and hide it after 1.4 s.
        bonusScaleAnimator.gameObject.SetActive(true);
        StartCoroutine(ScaleDown(bonusScaleAnimator));
    }
    public void SetActiveBonusStickerScaleAnimationAI()
    {
        bonusScaleAnimator.gameObject.SetActive(true);
        StartCoroutine(ScaleDown(bonusScaleAnimator));
    }

    public void SetActiveLiveLostAnimation()
    {

    }
    #endregion

    #region --- BONUS POINTS AND STICKERS..

    #region --- CAMERA ANIMTATION.
    public void CameraRotationAnimation(bool status)
    {
        // True leaves the camera animator running. False disables it and snaps the main camera to
        // CAMERA_POS_AFTER_ZOOM.
        cameraAnimator.enabled = true;
        if (!status)
        {
            cameraAnimator.enabled = false;
            Camera.main.transform.position = Constants.CAMERA_POS_AFTER_ZOOM;
        }
    }
    #endregion
    #endregion

    #region Pause and resume states...
    //Handle the principal layer disconnected in multiplayer mode
    public void PlayerDisconnected()
    {
        // Only two-player mode reports a disconnect to NetworkManager.
        if (!Constants.singlePlayer)
        {
            Debug.Log("PlayerDisconnected2222");
            NetworkManager.PlayerDisconnect();
        }
    }
    #endregion

    #region balls active deactive and ai object creation
    private void SetActiveBalls()
    {
        SettingsOnGameStart();
        // In two-player mode, ball visibility is left to the CurrentTurn setter.
        if (Constants.singlePlayer)
            ballsParent.SetActive(true);

        //Set texture on Player's balls...
        foreach (BallController allBalls in ballsParent.GetComponentsInChildren<BallController>())
        {
            // Every BallController under the parent gets the texture for the selected theme.
            allBalls.gameObject.GetComponent<MeshRenderer>().material.mainTexture = allThemeTextures[(int)CurSelectedTheme];
        }
        //Set texture on AI's balls...
        if (!Constants.singlePlayer)
        {
            foreach (BallController allBalls in AIBallsParent.GetComponentsInChildren<BallController>())
            {
                allBalls.gameObject.GetComponent<MeshRenderer>().material.mainTexture = allThemeTextures[(int)CurSelectedTheme];
            }
        }

        //Initialize AI machine once....Create AI Object if not created yet...
        if (!Constants.IS_AI_OBJECT_CREATED && !Constants.singlePlayer)
        {
            Constants.IS_AI_OBJECT_CREATED = true;
            artificalIntelligence = new ArtificalIntelligence(AIBallsParent.transform.GetChild(0).gameObject, AIBallsParent.transform.GetChild(1).gameObject, AIBallsParent.transform.GetChild(2).gameObject);
        }
    }

    //Pause next turn
    public void PausePressed()
    {
        CancelInvokes();
    }

    //Called to start the player game.
    private void StartGamePlay()
    {
        // The order matters. The fade overlay is hidden and CancelInvoke() with no name stops
        // every pending Invoke on this component, including decrementers and retry calls. Then the
        // scoreboard is reset, balls are prepared and the timer restarted.
        restartFadeoutScreen.SetActive(false);
        CancelInvoke();
        ResetLivesAndTime();
        SetActiveBalls();
        StartInvoke();
    }

    //Set scoreboard...
    private void SetScoreBoard()
    {
        // The panel for the current mode is shown and the other hidden, around the assignment of
        // Constants.scoreBoardManager.
        multiPlayerGameUiPanel.SetActive(!Constants.singlePlayer);
        if (Constants.singlePlayer)
            Constants.scoreBoardManager = multiPlayerGameUiPanel.GetComponent<ScoreBoardManager>();
        else
            Constants.scoreBoardManager = singlePlayerGameUiPanel.GetComponent<ScoreBoardManager>();
        singlePlayerGameUiPanel.SetActive(Constants.singlePlayer);
        ResetLivesAndTime();
    }

    //Start counter next turn.
    private void StartInvoke()
    {
        // Before the tutorial is complete, no timer runs. After it, non-ARCADE modes tick
        // TimeDecrementer every second, starting 1 s later.
        if (PreferenceManager.IsTutorialComplete)
        {
            if (CurrentGameType != GameType.ARCADE)
            {
                InvokeRepeating("TimeDecrementer", 1f, 1f);
            }
        }
    }

    //Cancel all the invokes...
    private void CancelInvokes()
    {
        // ARCADE cancels LivesDecrementer. Every other type also stops the clock sound before
        // cancelling TimeDecrementer.
        if (CurrentGameType == GameType.ARCADE)
        {
            CancelInvoke("LivesDecrementer");
        }
        else
        {
            //Stop playing sound of time ticking.
            SoundManager.instance.StopClockSoundForSinglePlayer();
            CancelInvoke("TimeDecrementer");
        }
    }

    public void SettingsOnGameStart()
    {
    }

    //Start Game play on Two condition mulitplayer and AI....
    public void PlayMultiPlayerOrAI(SecondPlayerType type)
    {
        // For MULTIPLAYER, the opponent details were already filled by the onPlayerConnected
        // event. For AI, OnSecondPlayerConnected is called with the local player, whose value the
        // AI branch does not read.
        if (type == SecondPlayerType.MULTIPLAYER)
        {
            Debug.Log("HideBlackScreen");
            currentSecondPlayerType = SecondPlayerType.MULTIPLAYER;
            StartFadeOutPlayerWaitingmage();
        }
        else
        {
            Debug.Log("HideBlackScreenAI");
            currentSecondPlayerType = SecondPlayerType.AI;
            OnSecondPlayerConnected(PhotonNetwork.player);
            StartFadeOutPlayerWaitingmage();
        }
    }

    //Handle principal player disconnected while playing in Multiplayer Mode
    public void StartFromWherePlayerDisconnected(bool firstPlayerWon)
    {
        UIManager.Instance.ShowGameOverScreen(true, true, firstPlayerWon);
    }

    //In multiplayer throcontainer when ball is sent to second palyer.
    public void ShotBallToShowOnAnotherSide(Vector2 direction, int index)
    {
        // Plays a remote player's shot through the AI-side balls, with the same direction and ball
        // index. This needs artificalIntelligence already created by SetActiveBalls and happens
        // only in GamePlay with the buffer off.
        if (GetInstance().CurState == GameState.GamePlay && !Constants.BUFFER_TIME_START)
        {
            artificalIntelligence.PlayByAI(direction, index);
        }
    }

    //Throw ball in AI machine...

    private IEnumerator ThroughBallByAI()
    {
        // Waits a random 1 to 3 s and then checks again, since the turn or state may have changed
        // meanwhile. It restarts itself by name so StopCoroutine("ThroughBallByAI") can end the
        // chain.
        float range = UnityEngine.Random.Range(1.0f,3.0f);
        yield return new WaitForSeconds(range);
        if (GetInstance().CurState == GameState.GamePlay && CurrentTurn == ShootTurn.SecondPlayerTurn && !Constants.BUFFER_TIME_START)
        {
            artificalIntelligence.PlayByAI();
            StartCoroutine("ThroughBallByAI");
        }
    }

    #endregion

    #region ===== LIVES AND TIME Decrementer...
    //Count number of lives in game...
    public void LivesDecrementer()
    {
        
        // Lives are only checked here, not reduced. At zero or below, shots are buffered, and
        // OutOfLives is stopped and restarted by name so only one runs.
        if (scoreBoard.Lives <= 0)
        {
            Constants.BUFFER_TIME_START = true;
            if (GetInstance().CurState == GameState.GamePlay)
            {
                StopCoroutine("OutOfLives");
                StartCoroutine("OutOfLives");
            }
        }
    }

    //Player out of lives...
    IEnumerator OutOfLives()
    {
        // Shows the lives-over image for 2 s before ending the game.
        UIManager.Instance.PauseButtonInteractble();
        livesOverImage.gameObject.SetActive(true);
        yield return new WaitForSeconds(2.0f);
		livesOverImage.gameObject.SetActive(false);
        GameOver();
    }

    //Count time...
    private void TimeDecrementer()
    {
        // Only single-player counts down. Each tick plays the clock sound and removes one from
        // Time while it is positive.
        if (Constants.singlePlayer)
        {
            SoundManager.instance.PlayClockSoundForSinglePlayer();
            if (scoreBoard.Time > 0)
            {
                scoreBoard.Time--;
                // On the tick that reaches zero, shots are buffered, the UI gets its GameOver call
                // and TimeOver runs, restarted by name so only one is active.
                if (scoreBoard.Time <= 0)
                {
                    Constants.BUFFER_TIME_START = true;
                    singlePlayerGameUiPanel.GetComponent<SinglePlayerGamePlayUIController>().GameOver();
                    if (GetInstance().CurState == GameState.GamePlay)
                    {
                        StopCoroutine("TimeOver");
                        StartCoroutine("TimeOver");
                    }
                }
            }
            // Triggers StartTimer while Time is strictly between 8 and 10. For whole-second
            // counts, that is the tick where it reads 9.
            if (scoreBoard.Time > 8 && scoreBoard.Time < 10)
            {
                singlePlayerGameUiPanel.GetComponent<SinglePlayerGamePlayUIController>().StartTimer();
            }
        }
    }

    //Player out of time...
    IEnumerator TimeOver()
    {
        UIManager.Instance.PauseButtonInteractble();
        timeOverImage.gameObject.SetActive(true);
        yield return new WaitForSeconds(2.0f);

		timeOverImage.gameObject.SetActive(false);
        GameOver();
    }

    //Game enderd....
    public void GameOver()
    {
        // Listeners are notified first. Then the static shot counters and the decrementers are
        // reset, the state is set and the game-over screen is shown.
        if (OnGameOver != null)
        {
            OnGameOver();                   // Call delegate on game over.
        }
        BallController.ShootCount = 0;
        BallController.completedShootCount = 0;
        CancelInvokes();
        CurState = GameState.GameOver;                                  // Game State changed.
        UIManager.Instance.ShowGameOverScreen(true, false, false);      // Show game over screen.
        CancelInvoke("TimeDecrementer");                                         // Cancel all the invokes.
        // Restores normal speed in case time scaling was changed during play.
        if (Time.timeScale != 1)
        {
            Time.timeScale = 1;                                               // Set time scale 1.
        }
    }

    //Update AI's Score...
    public void UpdateAiScore(int Score)
    {
        // The AI's points go both to the running OpponentScore and to the current turn's row. For
        // example, with SecondPlayerTurnIndex 2, row 1 holding 4 and Score 3, row 1 becomes 7.
        GetInstance().scoreBoard.OpponentScore += Score;                                                    //Update AI player's score.
        int scoreAI = GetInstance().scoreBoard.GetScore(0, Constants.SecondPlayerTurnIndex - 1, ScoreBoard.playerType.OPPONENT);    //Set score for each player.
        GetInstance().scoreBoard.SetScore(0, Constants.SecondPlayerTurnIndex - 1, scoreAI + Score, ScoreBoard.playerType.OPPONENT);  //Row selection with index...
    }
    #endregion

    #region Game Over counter
    /// <summary>
    /// Static, so the every-third-game-over ad count is shared by all GameManager instances.
    /// </summary>
    private static int gameOverCount = 0;                                             //Game over count.
    #endregion

    #region Tutorial purpose
    public GameObject tutorialScreen;
    private void PlayTutorial()
    {
        // Until the tutorial is complete, the tutorial screen is shown, the time-based mode is
        // selected, and play starts immediately without waiting for the tap.
        if (!PreferenceManager.IsTutorialComplete)
        {
            tutorialScreen.SetActive(true);
            UIManager.Instance.TimeBasedModeSelected();
            SettingsAfterThemeSelection();
        }
        else
        {
            tutorialScreen.SetActive(false);
        }

    }
    #endregion

    #region Fade Out Restart Screen
    /// <summary>
    /// Must carry an Image component, since the restart fade reads and writes its alpha.
    /// </summary>
    public GameObject restartFadeoutScreen;
    
    #endregion

    #region Time passed
    private float timePassed = 0;
    #endregion
}
