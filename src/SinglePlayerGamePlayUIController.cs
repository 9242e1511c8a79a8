using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Single-player panel: the last-seconds warning of Time Trial, a red blinking time text.
/// </summary>
public class SinglePlayerGamePlayUIController : MonoBehaviour
{
    public Text timeText;

    void OnEnable()
    {
        UIManager.onRestartPressed += GameOver;
    }

    void OnDisable()
    {
        UIManager.onRestartPressed -= GameOver;
    }

    /// <summary>
    /// Called with 9 seconds left: the time text turns red and blinks twice a second.
    /// </summary>
    public void StartTimer()
    {
        timeText.color = Color.red;
        CancelInvoke("BlinkTimeText");
        InvokeRepeating("BlinkTimeText", 0f, 0.5f);
    }

    void BlinkTimeText()
    {
        timeText.enabled = !timeText.enabled;
    }

    /// <summary>
    /// Stops the warning and leaves the time text steady.
    /// </summary>
    public void GameOver()
    {
        CancelInvoke("BlinkTimeText");
        timeText.enabled = true;
        timeText.color = Color.white;
    }
}
