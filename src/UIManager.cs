/*
 * Drives the menu, pause, settings, turn and game-over screens and relays button presses to
 * GameManager, AdsHandler, PopUpController, Leaderboard and PreferenceManager. Awake publishes the
 * component through the static Instance, Start fills the dunk counters and shows the main menu
 * once the tutorial is done, and OnEnable/OnDisable hook OnThemeSelected and TapToUnlockTheme to
 * GameManager and SwipeManager events. Mode buttons set Constants.singlePlayer and
 * GameManager.CurrentGameType, which later decide which buttons, leaderboard and game-over layout
 * appear. Pause, resume and restart also set Time.timeScale, and restart, pause, resume, unlock
 * and mode choice are announced through static delegates that other components subscribe to.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class is responsible for managing the User interface.
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Scene references assigned in the inspector; warning 0649 is suppressed because nothing in
    /// code assigns these serialized fields.
    /// </summary>
    [SerializeField]
    #pragma warning disable 0649
    private GameObject MainMenu, InGameMenu , MainCamera;
    [SerializeField]
    private Toggle musicToggleButton;
    [SerializeField]
    public TextMesh gameScoreText;
    [SerializeField]
    public Text bestScoreText, gameOverScoreText, totalWinsText, dunksOnGameOverText;
    [SerializeField]
    public Image gameOverHeadingImage;
    [SerializeField]
    public Sprite youLoseSprite, youWinSprite, matchTieSprite, gameOverHeadingSprite;
    [SerializeField]
    public TextMesh dunksInGamePlayText;
    [SerializeField]
    public Text dunksOnLevelSelectionScreen, dunksOnMenuScreen;
    [SerializeField]
    public TextMesh TimeOrLivesText;
    [SerializeField]
    public Button pauseButton, BackButton;
    [SerializeField]
    public GameObject settingsPopUp, turnDeciderPanel;
    [SerializeField]
    public Image turnName;
    /// <summary>
    /// Turn banner sprites, indexed by the player index passed to ShowWhoseTurnNow.
    /// </summary>
    public Sprite[] playerNames;
    [SerializeField]
    public GameObject playerInfoPopUp, pauseScreen,gameOverScreen, newHighScore;
    #pragma warning restore 0649
    /// <summary>
    /// Set in Awake, so the most recently awakened UIManager is the one other code reaches.
    /// </summary>
    public static UIManager Instance;
    Color mainMenuTargetColor, IngameTargetColor;
    Leaderboard leaderBoard;
    /// <summary>
    /// Raised by PressBackToQuit; nothing in this class clears it.
    /// </summary>
    public bool isBackMultiplayer;
    /// <summary>
    /// For events handling in Ads Handler class.
    /// </summary>
    public delegate void ButtonClicked();
    /// <summary>
    /// Static, so handlers stay attached across instances; moveTarget, for example, subscribes to
    /// onRestartPressed.
    /// </summary>
    public static ButtonClicked onRestartPressed, onPausePressed, onResumePressed,
        onUnlockTheme, onSingleModeSelection, onMultiModeSelection,
        onBackPressed;

    #region Unity Methods
    private void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    public void Start()
    {

        dunksOnLevelSelectionScreen.text = (PreferenceManager.TotalDunks).ToString();
        dunksOnMenuScreen.text = (PreferenceManager.TotalDunks).ToString();
        // Until the tutorial is complete the menu panels keep whatever active state the scene gave
        // them.
        if (PreferenceManager.IsTutorialComplete)
        {
            Debug.Log("MEnuScreenOn");
            ShowMainMenu(true);
        }
        #pragma warning disable 0618
        // Time.timeScale survives scene loads, so a scene reloaded while paused (timeScale 0)
        // would otherwise stay frozen.
        Time.timeScale = 1f;
        leaderBoard = new Leaderboard();
        #pragma warning restore 0618
    }

    /// <summary>
    /// Subscription of event is being done in this method.
    /// </summary>
    public void OnEnable()
    {
        // OnGameStart runs OnThemeSelected; removal in OnDisable works because a new delegate with
        // the same target and method compares equal.
        GameManager.OnGameStart += new GameManager.TapDetect(OnThemeSelected);
        SwipeManager.OnTryToUnlockTheme += new SwipeManager.TapDetect(TapToUnlockTheme);
    }

    /// <summary>
    /// Setting for MainMenu when its scene is loaded at scene start
    /// </summary>
    void ResetSettingsOnGameStart()
    {
        bestScoreText.text = ScoreManager.BestScore.ToString();
    }

    /// <summary>
    /// Unsubscription of event is being done in this method.
    /// </summary>
    public void OnDisable()
    {
        GameManager.OnGameStart -= new GameManager.TapDetect(OnThemeSelected);
        SwipeManager.OnTryToUnlockTheme -= new SwipeManager.TapDetect(TapToUnlockTheme);
    }
    #endregion

    #region Button Methods
    /// <summary>
    /// Called when the game starts after a theme is selected.
    /// </summary>
    void OnThemeSelected()
    {
        // Single player gets a pause button (only after the tutorial) and no back button;
        // multiplayer gets the back button and no pause button.
        if (Constants.singlePlayer)
        {
            if (PreferenceManager.IsTutorialComplete)
            {
                pauseButton.gameObject.SetActive(true);
                pauseButton.interactable = true;
            }
            BackButton.gameObject.SetActive(false);
        }
        else
        {
            BackButton.gameObject.SetActive(true);
            pauseButton.gameObject.SetActive(false);
        }
        InGameMenu.SetActive(false);
    }

    /// <summary>
    /// Called when Music option is toggled .
    /// </summary>
    /// <param name="isOn">If set to <c>true</c> is on.</param>
    public void OnMusicClicked(bool isOn)
    {
        // Stores the toggle as 1 or 0 under the "Music" key.
        PlayerPrefs.SetInt("Music", isOn ? 1 : 0);
    }

    /// <summary>
    /// Called when  Play button is clicked.
    /// </summary>
    public void OnPlayButton()
    {
        GameManager.GetInstance().GameStateChange(GameState.LevelSelection);
        ShowMainMenu(false);
    }

    public void TapToUnlockTheme()
    {
        // Cost grows by 5 dunks per theme index: with DunksToUnlockNewTheme 10 and ThemeIndex 2
        // the cost is 20, so 25 dunks prompts a confirm, while 15 dunks shows "Need 5 more Dunks".
        if (PreferenceManager.DunksToUnlockNewTheme + Constants.ThemeIndex * 5 <= PreferenceManager.TotalDunks)
        {
            PopUpController.instance.ShowPopUpmessage("Unlock theme for " + (PreferenceManager.DunksToUnlockNewTheme + Constants.ThemeIndex * 5).ToString() + " dunks ?", MessageButtonType.Yes, UnlockThemeByUser, Constants.UNLOCK_THEME_HEADING);
        }
        else
        {
            PopUpController.instance.ShowPopUpmessage("Need " + (PreferenceManager.DunksToUnlockNewTheme + Constants.ThemeIndex * 5 - PreferenceManager.TotalDunks) + " more Dunks", MessageButtonType.Ok, PopUpCallBack, Constants.UNLOCK_THEME_HEADING);
        }
    }

    void UnlockThemeByUser(PressedButtonType buttonType)
    {
        switch (buttonType)
        {
            case PressedButtonType.YES:

                // Listeners run before the deduction, and the cost is recomputed here, so it uses
                // ThemeIndex as it stands after onUnlockTheme returns.
                onUnlockTheme();
                PreferenceManager.TotalDunks -= (PreferenceManager.DunksToUnlockNewTheme + Constants.ThemeIndex * 5);
                break;
            case PressedButtonType.NO:
                break;
        }
    }
    void PopUpCallBack(PressedButtonType buttonType)
    {
        switch (buttonType)
        {
            case PressedButtonType.YES:
                // Dismisses the information popup when the callback reports YES.
                PopUpController.instance.NoPressed();
                break;
            case PressedButtonType.NO:
                break;
        }
    }

    /// <summary>
    /// Called when Searching For Player is Canceled.
    /// </summary>
    public void BackPressedOnPlayerSearchingScreen()
    {
        // Cancels the match search, returns to the in-game menu and notifies onBackPressed
        // subscribers if any exist.
        GameManager.GetInstance().PlayerDisconnected();
        InGameMenu.SetActive(true);
        BackButton.gameObject.SetActive(false);
        if (onBackPressed != null)
            onBackPressed();
    }

    public void PauseButtonInteractble()
    {
        // Only disables the pause button; it remains visible.
        pauseButton.interactable = false;
    }

    /// <summary>
    /// Called when  Back button is clicked.
    /// </summary>
    public void OnBackButton()
    {
        GameManager.GetInstance().GameStateChange(GameState.MainMenu);
        ShowMainMenu(true);
    }

    /// <summary>
    /// Called when more_apps button is clicked.
    /// </summary>
    public void OnMoreGames()
    {

        AdsHandler.GetInstance().ChartboostMoreAppsShow();
    }
    /// <summary>
    /// Called when Arcade Mode is selected in LevelSelection Screen
    /// </summary>
    public void ArcadeModeSlected()
    {
        Constants.singlePlayer = true;
        GameManager.GetInstance().GameStateChange(GameState.LevelSelection);
        ShowMainMenu(false);
        GameManager.CurrentGameType = GameType.ARCADE;
        onSingleModeSelection();
        GameManager.GetInstance().ArcadeModeSelected();
        AdsHandler.GetInstance().RestartInterstitialMainMenu();
        ResetSettingsOnGameStart();
    }

    /// <summary>
    /// Called when TimeBased button is cliked in LevelSelection Screen
    /// </summary>
    public void TimeBasedModeSelected()
    {
        Constants.singlePlayer = true;
        GameManager.GetInstance().GameStateChange(GameState.LevelSelection);
        ShowMainMenu(false);
        GameManager.CurrentGameType = GameType.TIME_TRIAL;
        onSingleModeSelection();
        GameManager.GetInstance().TimeTrailModeSelected();
        AdsHandler.GetInstance().RestartInterstitialMainMenu();
        ResetSettingsOnGameStart();
    }

    /// <summary>
    /// Show whose turn in Multiplayer.
    /// </summary>
    /// <param name="index">Index.</param>
    public void ShowWhoseTurnNow(int index)
    {
        SoundManager.instance.PlayClockSoundForTurnChangeSound();
        turnDeciderPanel.SetActive(true);
        turnName.sprite = playerNames[index];
        StartCoroutine(ScaleDown(turnDeciderPanel));
    }

    /// <summary>
    /// Hides the turn panel after a delay and enables the counter.
    /// </summary>
    /// <param name="turnDecider">Turn decider.</param>
    IEnumerator ScaleDown(GameObject turnDecider)
    {
        // Scaled time, so a pause during the banner delays hiding it and starting the counter.
        yield return new WaitForSeconds(2.5f);
        turnDecider.SetActive(false);
       
        GameManager.GetInstance().StartCounter();
    }

    /// <summary>
    /// Called when Multiplayer Mode Selected.
    /// </summary>
    public void MultiPlayerModeSelected()
    {
        // With no stored player name the name popup opens and no mode, connection or state change
        // happens; the interstitial restart below still runs in both branches.
        if (PreferenceManager.PlayerName == string.Empty)
        {
            Debug.Log("PlayerName" + PreferenceManager.PlayerName);
            PlayerInfoPopUp();
        }
        else
        {
            Constants.singlePlayer = false;
            NetworkManager.ConnectPhoton();
            GameManager.GetInstance().GameStateChange(GameState.LevelSelection);
            ShowMainMenu(false);
            // Multiplayer always runs as a time-trial, which is what routes its game over into the
            // win/lose/tie layout.
            GameManager.CurrentGameType = GameType.TIME_TRIAL;
            onMultiModeSelection();

            GameManager.GetInstance().TimeTrailModeSelected();
            ResetSettingsOnGameStart();
        }
        AdsHandler.GetInstance().RestartInterstitialMainMenu();
    }

    public void PlayerInfoPopUp() {
        playerInfoPopUp.SetActive(true);
    }

    /// <summary>
    /// Resumes game palling when called.
    /// </summary>
    public void PressResume()
    {
        // Hides the pause screen, restores the pause button, returns to GamePlay and unfreezes
        // time before telling onResumePressed subscribers.
        ShowPauseScreen(false);
        pauseButton.gameObject.SetActive(true);
        GameManager.GetInstance().GameStateChange(GameState.GamePlay);
        Time.timeScale = 1;
        onResumePressed();
    }
    public void WantToQuit(PressedButtonType buttonType)
    {
        switch (buttonType)
        {
            case PressedButtonType.YES:

                // Only YES leaves the match; NO simply lets the popup close.
                PressHome();
                break;
            case PressedButtonType.NO:
                break;
        }
    }
    public void PressBackToQuit()
    {
        isBackMultiplayer = true;
        PopUpController.instance.ShowPopUpmessage("Are you sure you want to leave this game ?", MessageButtonType.Yes, WantToQuit, string.Empty);
    }
    /// <summary>
    /// Loads game Menu Screen.
    /// </summary>
    public void PressHome()
    {
        // Cleared so the reloaded scene can tell a return home apart from a restart.
        Constants.isComingFromRestart = false;
        if (!Constants.singlePlayer)
        {
            GameManager.GetInstance().PlayerDisconnected();

        }

        // Reloads the same scene in both modes, after disconnecting when in multiplayer.
        UnityEngine.SceneManagement.SceneManager.LoadScene(Constants.MULTI_PLAYER_SCENE_NAME);
    }

    /// <summary>
    /// Invokes play rewarded video ad .
    /// </summary>
    public void PressWatchVideos()
    {
        // Stops any pending Invoke of DisplayCount on this component, then sets BonusDunks as the
        // ad-completion callback before the video starts.
        CancelInvoke("DisplayCount");
        AdsHandler.GetInstance().onAdCompletion = BonusDunks;
        AdsHandler.GetInstance().VideoAds();
    }

    public void BonusDunks()
    {
        PopUpController.instance.ShowPopUpmessage(Constants.BONUS_ON_VIDEO_WATCH, MessageButtonType.Ok, (PressedButtonType buttonType) =>
        {
            switch (buttonType)
            {
                case PressedButtonType.YES:
                    PopUpController.instance.NoPressed();
                    // A confirmed bonus adds 2 dunks; the popup closes first.
                    PreferenceManager.TotalDunks += 2;
                    break;
                case PressedButtonType.NO:
                    break;
            }
        }, string.Empty);
    }
    /// <summary>
    /// Restarts GamePlay.
    /// </summary>
    public void PressRestart()
    {
        #pragma warning disable 0618
        // Unfreezes time first, since restart may come from the pause screen where timeScale is 0.
        Time.timeScale = 1;
       #pragma warning restore 0618
        gameOverScreen.SetActive(false);
        pauseScreen.SetActive(false);
        if (Constants.singlePlayer)
        {
            pauseButton.gameObject.SetActive(true);
            pauseButton.interactable = true;

            BackButton.gameObject.SetActive(false);
        }
        else
        {
            BackButton.gameObject.SetActive(true);
            pauseButton.gameObject.SetActive(false);
            // Multiplayer restart re-enables both ball sets, then drops the old connection and
            // reconnects for a new match.
            GameManager.GetInstance().AIBallsParent.SetActive(true);
            GameManager.GetInstance().ballsParent.SetActive(true);
        }
        PopUpController.instance.NoPressed();
        // Set before onRestartPressed fires, so its subscribers see the restart flag.
        Constants.isComingFromRestart = true;
        if (!Constants.singlePlayer)
        {
            GameManager.GetInstance().PlayerDisconnected();
            GameManager.GetInstance().SettingsAfterThemeSelection();
            NetworkManager.ConnectPhoton();
            
        }
        
        onRestartPressed();
        ResetSettingsOnGameStart();
    }

    /// <summary>
    /// Shows the game over screen.
    /// </summary>
    /// <param name="status">If set to <c>true</c> status.</param>
    public void ShowGameOverScreen(bool status, bool isForcefullyGameOver = false, bool isFirstPlayerWon = false)
    {
        PopUpController.instance.NoPressed();
        // The active-screen guard keeps repeated calls from counting a win twice or resubmitting
        // scores; with status false the screen stays hidden, so a later call still proceeds.
        if (!gameOverScreen.activeSelf)
        {
            if (status)
            {
                GameManager.GetInstance().GameStateChange(GameState.GameOver);
            }
            UpdateOfBestScore(isForcefullyGameOver, isFirstPlayerWon);

            gameOverScreen.SetActive(status);
            pauseButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the pause screen.
    /// </summary>
    /// <param name="status">If set to <c>true</c> status.</param>
    void ShowPauseScreen(bool status)
    {
        pauseButton.gameObject.SetActive(false);
        pauseScreen.SetActive(status);
    }
    /// <summary>
    /// Shows the leaderboard for the current game mode.
    /// </summary>
    public void ShowLeaderBoard()
    {
        // Multiplayer always shows the total-wins board, whatever the game type.
        if (!Constants.singlePlayer)
        {
            Leaderboard.ShowLeaderBoardByID("LEADERBOARD_TOTAL_WINS_ID");
        }
        else if (GameManager.CurrentGameType == GameType.TIME_TRIAL)
        {
            Leaderboard.ShowLeaderBoardByID("LEADERBOARD_TIME_TRIAL_ID");
        }
        else
        {
            Leaderboard.ShowLeaderBoardByID("LEADERBOARD_ARCADE_ID");
        }
    }

    void UpdateOfBestScore(bool isForcefullyGameOver, bool isfirstPlayerWin)
    {
        newHighScore.SetActive(false);
        // Only single-player scores count and the comparison is strict: with best 120 a score of
        // 150 shows the banner, stores 150 and submits it to the current mode's board, while a
        // score of exactly 120 does not.
        if (GameManager.GetInstance().scoreBoard.Score > ScoreManager.BestScore && Constants.singlePlayer)
        {
            newHighScore.SetActive(true);
            ScoreManager.BestScore = GameManager.GetInstance().scoreBoard.Score;
            if (GameManager.CurrentGameType == GameType.TIME_TRIAL)
            {
                Leaderboard.SubmitScore(ScoreManager.BestScore, "LEADERBOARD_TIME_TRIAL_ID");
            }
            else
            {
                Leaderboard.SubmitScore(ScoreManager.BestScore, "LEADERBOARD_ARCADE_ID");
            }
        }
        // Fills and lays out the boxes first; the branches below may then overwrite the heading,
        // positions and texts.
        SetPositionOfTextBoxesOnGameOver();
        gameOverScoreText.text = GameManager.GetInstance().scoreBoard.Score.ToString();
        // The dunks box, just enabled by SetPositionOfTextBoxesOnGameOver, is hidden again for a
        // multiplayer result.
        if (GameManager.CurrentGameType == GameType.TIME_TRIAL && !Constants.singlePlayer)
        {
            dunksOnGameOverText.gameObject.transform.parent.gameObject.SetActive(false);
            if (!isForcefullyGameOver)
            {
                // A normal finish compares scores: higher wins, equal shows the tie heading with
                // the losing layout, lower loses.
                if (GameManager.GetInstance().scoreBoard.Score > GameManager.GetInstance().scoreBoard.OpponentScore)
                {
                    YouWin();
                }
                else if (GameManager.GetInstance().scoreBoard.Score == GameManager.GetInstance().scoreBoard.OpponentScore)
                {
                    SoundManager.instance.PlayClockSoundForGameLostSound();
                    gameOverHeadingImage.sprite = matchTieSprite;
                    ScoreBoardSettingsOnLostAndTie();
                }
                else
                {
                    YouLost();
                }
            }
            else
            {
                // On a forced end the boxes are labelled LEFT instead of a score: the opponent's
                // box when this player wins, this player's own box when they lose.
                if (isfirstPlayerWin)
                {

                    YouWin();
                    bestScoreText.text = "LEFT";
                }
                else
                {
                    YouLost();
                    gameOverScoreText.text = "LEFT";
                }
            }



            // Shown after YouWin may have incremented the total.
            totalWinsText.text = PreferenceManager.TotalWins.ToString();
        }
        else
        {
            gameOverHeadingImage.sprite = gameOverHeadingSprite;
        }

        // Refreshes the menu and level-selection dunk counters with the stored total.
        UpdateTotalDunksOnGameOver(PreferenceManager.TotalDunks);
    }

    void YouWin()
    {
        SoundManager.instance.PlayClockSoundForWinnigSound();
        Debug.Log("TotoalWins" + PreferenceManager.TotalWins);
        // The total is incremented before submission, so the board receives the new count.
        PreferenceManager.TotalWins += 1;
        Leaderboard.SubmitScore(PreferenceManager.TotalWins, "LEADERBOARD_TOTAL_WINS_ID");
        gameOverHeadingImage.sprite = youWinSprite;
        ScoreBoardSettingsOnWin();
    }
    void YouLost()
    {
        ScoreBoardSettingsOnLostAndTie();
        gameOverHeadingImage.sprite = youLoseSprite;
    }
    void ScoreBoardSettingsOnWin()
    {
        // Win layout shares the dunks box x and stacks own score at 40, opponent score at -20 and
        // total wins at -80.
        gameOverScoreText.gameObject.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector3(dunksOnGameOverText.gameObject.transform.parent.GetComponent<RectTransform>().anchoredPosition.x, 40, 0);
        bestScoreText.gameObject.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector3(dunksOnGameOverText.gameObject.transform.parent.GetComponent<RectTransform>().anchoredPosition.x,-20, 0);
        totalWinsText.gameObject.transform.parent.gameObject.SetActive(true);
        totalWinsText.gameObject.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector3(dunksOnGameOverText.gameObject.transform.parent.GetComponent<RectTransform>().anchoredPosition.x, -80, 0);
    }
    void ScoreBoardSettingsOnLostAndTie()
    {
        SoundManager.instance.PlayClockSoundForGameLostSound();
        // Loss and tie layout hides the wins box and places own score at 20 and opponent score at
        // -50.
        gameOverScoreText.gameObject.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector3(dunksOnGameOverText.gameObject.transform.parent.GetComponent<RectTransform>().anchoredPosition.x, 20, 0);
        bestScoreText.gameObject.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector3(dunksOnGameOverText.gameObject.transform.parent.GetComponent<RectTransform>().anchoredPosition.x,-50, 0);
        totalWinsText.gameObject.transform.parent.gameObject.SetActive(false);
    }

    void SetPositionOfTextBoxesOnGameOver()
    {
        // In multiplayer the label of the best-score box is renamed to the opponent's name and
        // shows their score; in single player it reads High Score with the stored best.
        dunksOnGameOverText.text = GameManager.GetInstance().scoreBoard.Dunks.ToString();
        dunksOnGameOverText.gameObject.transform.parent.gameObject.SetActive(true);

        if (!Constants.singlePlayer)
        {
            totalWinsText.gameObject.transform.parent.gameObject.SetActive(true);
            bestScoreText.gameObject.transform.parent.GetComponent<Text>().text = Constants.secondPlayerName + " Score";
            bestScoreText.text = GameManager.GetInstance().scoreBoard.OpponentScore.ToString();
        }
        else
        {
            totalWinsText.gameObject.transform.parent.gameObject.SetActive(false);
           
            // Single-player stack, again on the dunks box x: score 40, high score -20, dunks -80.
            gameOverScoreText.gameObject.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector3(dunksOnGameOverText.gameObject.transform.parent.GetComponent<RectTransform>().anchoredPosition.x, 40, 0);
            dunksOnGameOverText.gameObject.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector3(dunksOnGameOverText.gameObject.transform.parent.GetComponent<RectTransform>().anchoredPosition.x, -80, 0);
            bestScoreText.gameObject.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector3(dunksOnGameOverText.gameObject.transform.parent.GetComponent<RectTransform>().anchoredPosition.x,-20, 0);
            bestScoreText.gameObject.transform.parent.GetComponent<Text>().text = "High Score";
            bestScoreText.text = ScoreManager.BestScore.ToString();
        }
    }

    /// <summary>
    /// Updates the total dunks view on game over screen and level selection screen
    /// </summary>
    /// <param name="dunks">Dunks.</param>
    public void UpdateTotalDunksOnGameOver(int dunks)
    {
        dunksOnLevelSelectionScreen.text = dunks.ToString();
        dunksOnMenuScreen.text = dunks.ToString();
    }

    public void ShowTurnName()
    {
    }

    /// <summary>
    /// Presses the pause.
    /// </summary>
    public void PressPause()
    {
        GameManager.GetInstance().GameStateChange(GameState.Pause);
        #pragma warning disable 0618
        // Zero timeScale also stalls WaitForSeconds coroutines such as ScaleDown until resume or
        // restart.
        Time.timeScale = 0;
        #pragma warning restore 0618
        ShowPauseScreen(true);
        onPausePressed();
    }

    public void PressSkipTutorial()
    {
        // Marks the tutorial done before the reload so Start shows the main menu.
        PreferenceManager.IsTutorialComplete = true;
        PressHome();
    }
    public void PressNoads()
    {
        GameManager.GetInstance().PurchaseNoAds();
    }
    public void PressRestore()
    {
        GameManager.GetInstance().PressRestore();
    }

    public void PressSettings()
    {
        // Uses GameState.None while the settings popup is open; CloseSettingsPopUp only returns
        // the state to MainMenu and does not hide the popup.
        GameManager.GetInstance().GameStateChange(GameState.None);
        settingsPopUp.SetActive(true);
    }

    public void CloseSettingsPopUp()
    {
        GameManager.GetInstance().GameStateChange(GameState.MainMenu);
    }

    void ShowMainMenu(bool flag)
    {
        // The two panels are always set opposite to each other.
        MainMenu.SetActive(flag);
        InGameMenu.SetActive(!flag);
    }
    #endregion
}
