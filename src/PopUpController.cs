/*
 * Shows one shared modal popup. A caller passes a message, a button layout and a heading key, and
 * its ButtonPressed callback runs when the popup's yes or no button is pressed. The static
 * instance is set in Start, so it is null for calls made before then. The callback is held until
 * the next popup replaces it.
 */
using UnityEngine;
using UnityEngine.UI;
public class PopUpController : MonoBehaviour
{
    private ButtonPressed onButtonPressed;

    public GameObject PopUpScreen;

    public Text message;

    public Image header;

    //HeadTexts
    public Sprite unlockThemeSprite;
    public Sprite retryButton;
    public Sprite yesButtonSprite;
    public Sprite timeTrail;
    public Sprite arcade;
    public Sprite skipTutorial;
    public Button yesButton;
    public Button noButton;
    public static PopUpController instance;
    private void Start()
    {
        instance = this;
    }
    public void ShowPopUpmessage(string message, MessageButtonType buttonType, ButtonPressed _onButttonPressed, string heading = "")
    {
        onButtonPressed = _onButttonPressed;
        PopUpScreen.SetActive(true);
        this.message.text = message;
        Setheader(heading);

        // Ok centres the yes button at x = 0 and hides no, while Yes and Retry move it to x = -100
        // beside a visible no button. Any other type keeps the layout and sprite that the previous
        // popup left.
        if (buttonType == MessageButtonType.Ok)
        {
            yesButton.GetComponent<Image>().sprite = yesButtonSprite;
            yesButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, yesButton.GetComponent<RectTransform>().anchoredPosition.y);
            noButton.gameObject.SetActive(false);
        }

        if (buttonType == MessageButtonType.Retry)
        {
            yesButton.GetComponent<Image>().sprite = retryButton;
        }

        if (buttonType == MessageButtonType.Yes || buttonType == MessageButtonType.Retry)
        {
            if (buttonType == MessageButtonType.Retry)
            {
                yesButton.GetComponent<Image>().sprite = retryButton;
            }
            else
            {
                yesButton.GetComponent<Image>().sprite = yesButtonSprite;
            }
            Debug.Log("MEssageType");
            yesButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100f, yesButton.GetComponent<RectTransform>().anchoredPosition.y);
            noButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Heading keys map to header sprites. Any other key, including the default empty heading,
    /// clears the sprite and drops alpha to 0 so no blank header box shows.
    /// </summary>
    void Setheader(string headerType)
    {
        switch (headerType)
        {
            case Constants.UNLOCK_THEME_HEADING:
                header.sprite = unlockThemeSprite;
                ChangeAlphaOfImage(header, 1f);
                break;
            case Constants.ARCADE:
                header.sprite = arcade;
                ChangeAlphaOfImage(header, 1f);

                break;
            case Constants.TIME_TRAIL:
                header.sprite = timeTrail;
                ChangeAlphaOfImage(header, 1f);

                break;
            case Constants.SKIP_TUTORIAL:
                header.sprite = skipTutorial;
                ChangeAlphaOfImage(header, 1f);

                break;
            default:
                header.sprite = null;
                ChangeAlphaOfImage(header, 0f);
                break;
        }
    }

    void ChangeAlphaOfImage(Image headerImage, float value)
    {
        // Color is a struct, so the copy is changed and assigned back; changing
        // headerImage.color.a directly would not compile.
        Color originalColor = headerImage.color;
        originalColor.a = value;
        headerImage.color = originalColor;
    }

    public void BuyPressed()
    {
        UIManager.Instance.isBackMultiplayer = false;
        // The callback runs before the popup hides, so if the callback shows a new popup, the next
        // line hides it straight away.
        onButtonPressed(PressedButtonType.YES);
        PopUpScreen.gameObject.SetActive(false);
    }

    public void NoPressed()
    {
        UIManager.Instance.isBackMultiplayer = false;
        if (onButtonPressed != null)
            onButtonPressed(PressedButtonType.NO);
        PopUpScreen.gameObject.SetActive(false);
    }
}
