using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Multiplayer panel: counts down each turn and hands the turn on when the time is up. The
/// countdown holds while the turn banner shows (BUFFER_TIME_START) and once play has ended.
/// </summary>
public class MultiplayerGamePlayUI : MonoBehaviour
{
    public Text turnTimeText;
    private int timeLeft;

    void OnEnable()
    {
        GameManager.OnGameOver += StopTimer;
    }

    void OnDisable()
    {
        GameManager.OnGameOver -= StopTimer;
    }

    /// <summary>
    /// Starts the turn countdown of PLAYER_TURN_TIME_MULTIPLAYER seconds, replacing any countdown
    /// under way; the clock ticks once a second.
    /// </summary>
    public void StartTimer()
    {
        CancelInvoke("CountDown");
        timeLeft = (int)Constants.PLAYER_TURN_TIME_MULTIPLAYER;
        turnTimeText.text = timeLeft.ToString();
        InvokeRepeating("CountDown", 1f, 1f);
    }

    void CountDown()
    {
        if (Constants.BUFFER_TIME_START || GameManager.GetInstance().CurState != GameState.GamePlay)
        {
            return;
        }
        timeLeft--;
        SoundManager.instance.PlayClockSoundForMultiPlayer();
        turnTimeText.text = timeLeft.ToString();
        if (timeLeft <= 0)
        {
            CancelInvoke("CountDown");
            SwitchTurn();
        }
    }

    /// <summary>
    /// Ends the current turn by BallController's turn rule.
    /// </summary>
    public void SwitchTurn()
    {
        BallController.SwitchTurn();
    }

    void StopTimer()
    {
        CancelInvoke("CountDown");
    }
}
