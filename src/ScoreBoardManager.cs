/*
 * Draws ScoreBoard state into UI Text fields and makes one Text at a time blink through Unity's
 * Invoke scheduling. SelectedText records the blinking Text and starts StartBlinking repeating. A
 * later selection, Stopinvoke or the game-over handler restores visibility, and StartBlinking
 * itself keeps the text shown outside GamePlay. BlinkingLiveText adds a red two-second blink on
 * the lives field.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreBoardManager : MonoBehaviour
{
    const string TIME = "Time", SCORE = "Score", DUNKS = "Dunks", LIVES = "Lives";
    public Text score, opponentScore, lives;
    public Image timeOrLivesImage;
    public Sprite livesSprite, timeSprite;
    public Text dunksCount;
    public Text[] playerScoreBoard;
    public Text[] opponentScoreBoard;
    Text selectedText;

    void Start()
    {
        // Subscribed in Start and removed in OnDestroy so the static event stops referencing a
        // destroyed manager.
        GameManager.OnGameOver += SettingsAfterGameOver;
    }

    void OnDestroy()
    {
        GameManager.OnGameOver -= SettingsAfterGameOver;
    }
    void SettingsAfterGameOver()
    {
        if (selectedText != null)
            selectedText.enabled = true;
    }

    public void UpdateValues(ScoreBoard scoreBoard)
    {

        score.text = " " + scoreBoard.Score.ToString();
        dunksCount.text = scoreBoard.Dunks.ToString();
        // In single-player TIME_TRIAL the lives field shows the remaining time with the time
        // sprite. In multiplayer TIME_TRIAL it shows the opponent score instead and leaves the
        // lives field untouched. Other modes show lives.
        if (GameManager.CurrentGameType == GameType.TIME_TRIAL)
        {
            if (!Constants.singlePlayer)
            {
                opponentScore.text = " " + scoreBoard.OpponentScore.ToString();
            }
            else
            {
                lives.text = scoreBoard.Time.ToString();
                timeOrLivesImage.sprite = timeSprite;
            }
        }
        else
        {
            timeOrLivesImage.sprite = livesSprite;
            lives.text = scoreBoard.Lives.ToString();
        }   
    }

    /// <summary>
    /// Player only have 3 live, if live count is lesser than 3 blinking live text
    /// </summary>
    public void BlinkingLiveText()
    {
        if (this.gameObject.activeSelf && GameManager.GetInstance().CurState == GameState.GamePlay)
        {
            SelectedText(lives, 0.2f);
            lives.color = Color.red;
            // Cancelling first restarts the two-second window, so repeated losses extend the blink
            // rather than stacking stops.
            CancelInvoke("Stopinvoke");
            Invoke("Stopinvoke", 2f);
        }
    }

    void Stopinvoke()
    {
        // Stops whichever Text is blinking at that moment, which may be a score cell selected
        // after the lives blink began.
        CancelInvoke("StartBlinking");
        lives.color = Color.white;
        selectedText.enabled = true;
    }

    public void UpdateScoreboard(ScoreBoard scoreBoard, ScoreBoard.playerType playerType)
    {
        if (playerType == ScoreBoard.playerType.FIRST_PLAYER)
        {

            // Turn index 0 clears every cell; otherwise index n fills cell n-1 from row 0.
            // Example: index 3 writes scoreMatrix[0,2] into playerScoreBoard[2] and blinks it
            // every 0.5 s.
            if (Constants.FirstPlayerTurnIndex == 0)
            {
                for (int i = 0; i < playerScoreBoard.Length; i++)
                {
                    playerScoreBoard[i].text = string.Empty;
                }
            }
            else
            {
                playerScoreBoard[Constants.FirstPlayerTurnIndex - 1].text =
                   scoreBoard.GetScore(0, Constants.FirstPlayerTurnIndex - 1, ScoreBoard.playerType.FIRST_PLAYER).ToString();
                SelectedText(playerScoreBoard[Constants.FirstPlayerTurnIndex - 1], 0.5f);
            }


        }
        else
        {

            if (Constants.SecondPlayerTurnIndex == 0)
            {
                for (int i = 0; i < opponentScoreBoard.Length; i++)
                {
                    opponentScoreBoard[i].text = string.Empty;
                }
            }
            else
            {
                opponentScoreBoard[Constants.SecondPlayerTurnIndex - 1].text =
                    scoreBoard.GetScore(0, Constants.SecondPlayerTurnIndex - 1, ScoreBoard.playerType.OPPONENT).ToString();
                SelectedText(opponentScoreBoard[Constants.SecondPlayerTurnIndex - 1], 0.5f);
            }


        }
    }

    void SelectedText(Text text, float time = 0.5f)
    {
        // The previous target is re-enabled before switching so a blink cannot leave it hidden.
        CancelInvoke("StartBlinking");
        if (selectedText != null)
            selectedText.enabled = true;

        selectedText = text;
        InvokeRepeating("StartBlinking", 0f, time);
    }

    void StartBlinking()
    {
        if (GameManager.GetInstance().CurState == GameState.GamePlay)
            selectedText.enabled = !selectedText.IsActive();
        else
            selectedText.enabled = true;
    }

    /// <summary>
    /// Writes without the leading space that UpdateValues adds.
    /// </summary>
    public void UpdateScore(int updatedScore)
    {
        score.text = updatedScore.ToString();
    }

    public void DunksCount(int count)
    {
        dunksCount.text = count.ToString();
    }
}
