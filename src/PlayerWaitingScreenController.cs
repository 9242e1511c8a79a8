/*
 * Drives a matchmaking waiting screen that starts fully opaque with the second player's name
 * hidden. When an opponent is found, StartFadeOutBlackImage changes the message and, after 5
 * seconds, lowers the alpha by 1/255 every 0.01 seconds. When the alpha drops below that step, it
 * hides the screen and the back button and invokes the static onScreenFadeOut callback. Restart
 * and back events from UIManager restore the opaque starting state, and back also cancels a
 * pending fade.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerWaitingScreenController : MonoBehaviour
{
    public Image waitingScreen; 
    public Image[] playersOriginalImage;
    public Image[] playersRotatingImage;
    public Text[] Players;
    public GameObject Base;
    public Text SearchingForPlayer;
    public Button backButton;

    public delegate void ScreenFadeOut();
    public static ScreenFadeOut onScreenFadeOut;
  
    public void Start()
    {
        SearchingForPlayer.text = Constants.SEARCHING_FOR_PLAYER;
        Color color = waitingScreen.color;
        color.a = 1;
        waitingScreen.color = color;
        Players[1].enabled = false;
        // These are static events, so OnDestroy removes both handlers to stop them being called on
        // a destroyed instance.
        UIManager.onRestartPressed += SettingsAfterRestartGame;
        UIManager.onBackPressed += SettingsAfterBackPressedOnSearchingScreen;
    }

    private void OnDestroy()
    {
        UIManager.onRestartPressed -= SettingsAfterRestartGame;
        UIManager.onBackPressed -= SettingsAfterBackPressedOnSearchingScreen;
    }

    private void SettingsAfterBackPressedOnSearchingScreen()
    {
        // Stops a scheduled fade so it cannot hide the screen after it has been reset.
        CancelInvoke("FadeOutBlackImage");
        SettingsAfterRestartGame();
    }

    private void SettingsAfterRestartGame()
    {
        SearchingForPlayer.text = Constants.SEARCHING_FOR_PLAYER;
        backButton.gameObject.SetActive(true);

        Color color = waitingScreen.color;
        color.a = 1f;
        waitingScreen.color = color;
        // Brings back the shapes, profile containers and loader that the fade hid.
        SetActiveWaitingScreenChild(waitingScreen.gameObject, true);
        playersRotatingImage[1].gameObject.SetActive(true);
        playersOriginalImage[0].gameObject.SetActive(true);
        playersOriginalImage[1].gameObject.SetActive(false);
        Players[1].enabled = false;
    }

    public void ShowWaititngScreen()
    {
        CancelInvoke("FadeOutBlackImage");
        waitingScreen.gameObject.SetActive(true);
    }

    public void StartFadeOutBlackImage()
    {
        SearchingForPlayer.text = "Opponent Found!!";
        // Starting from alpha 1, about 255 ticks are needed before the alpha falls below 1/255 and
        // the fade ends.
        InvokeRepeating("FadeOutBlackImage", 5, 0.01f);
    }

    private void FadeOutBlackImage()
    {
        // Each tick hides the shapes, profile containers and loader, leaving only the fading
        // image.
        SetActiveWaitingScreenChild(waitingScreen.gameObject, false);

        if (waitingScreen.color.a < 0.003921569f)
        {
            CancelInvoke("FadeOutBlackImage");
            waitingScreen.gameObject.SetActive(false);
            // Re-enables the children while the screen itself stays inactive, so they are ready
            // the next time the screen is shown.
            SetActiveWaitingScreenChild(waitingScreen.gameObject, true);
            backButton.gameObject.SetActive(false);
            // A handler must be subscribed before the fade ends, because the delegate is invoked
            // directly.
            onScreenFadeOut();
        }
        Color color = waitingScreen.color;
        color.a = color.a - (0.003921569f);
        waitingScreen.color = color;

    }

    public void StopSearchingPlayer()
    {
        playersRotatingImage[0].transform.gameObject.SetActive(false);
        playersRotatingImage[1].transform.gameObject.SetActive(false);
    }

    public void SetPlayerName(string playerName ,int playerIndex, int imageIndex)
    {
        // playerIndex indexes Players, playersRotatingImage and playersOriginalImage in parallel,
        // so the three arrays must stay aligned; index 1 is the slot hidden at start.
        Players[playerIndex].enabled = true;
        Players[playerIndex].text = playerName;
        SetPlayerImage(playerIndex,imageIndex);
    }

    private void SetPlayerImage(int playerIndex , int imageIndex)
    {
        playersRotatingImage[playerIndex].gameObject.SetActive(false);
        playersOriginalImage[playerIndex].gameObject.SetActive(true);
        // Loads from Resources by number, for example imageIndex 3 gives "PlayerImages/3", and
        // places the sprite on the first child of the original image.
        playersOriginalImage[playerIndex].transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("PlayerImages/"+imageIndex);     
    }
    
    private void SetActiveWaitingScreenChild(GameObject waitingScreen , bool status)
    {
        //set inactive Shapes
        Base.SetActive(status);

        //loaded profile pictures
        playersRotatingImage[0].transform.parent.gameObject.SetActive(status);
        playersRotatingImage[1].transform.parent.gameObject.SetActive(status);

        //loaded loader
        waitingScreen.transform.GetChild(1).gameObject.SetActive(status);
    }
}
