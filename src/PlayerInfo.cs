/*
 * Restores a saved player name and avatar into a form, keeps the submit button enabled only while
 * both a name and an avatar are chosen, and writes them back to PreferenceManager on submit.
 * OnEnable loads the stored values and hooks ValueChangeCheck to the input field. ImageSelect and
 * ValueChangeCheck share imageIndex, where -1 means no avatar.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfo : MonoBehaviour
{
    public Text playerName;
    private int imageIndex;
    public Button submitButton;
    public InputField inputField;
    public Toggle[] allImages;

    private void OnEnable()
    {
        GameManager.GetInstance().GameStateChange(GameState.None);
        if (PreferenceManager.PlayerName != string.Empty)
        {
            submitButton.interactable = true;
        }
        else
        {
            submitButton.interactable = false;
        }
        imageIndex = PreferenceManager.PlayerImageIndex;
        // A negative stored index means no avatar yet. Otherwise every toggle is cleared first so
        // only the saved one stays on, and the saved index must fit within allImages.
        if (imageIndex >= 0)
        {
            for (int i = 0; i < allImages.Length; i++)
            {
                allImages[i].isOn = false;
            }
            allImages[imageIndex].isOn = true;
        }
        playerName.text = PreferenceManager.PlayerName;
        inputField.text = PreferenceManager.PlayerName;
        // Removed first, so the check is added once however often the form is enabled.
        inputField.onValueChanged.RemoveListener(ValueChangeCheck);
        inputField.onValueChanged.AddListener(ValueChangeCheck);
    }

    private void ValueChangeCheck(string text)
    {
        if (imageIndex != -1)
        {
            submitButton.interactable = true;
        }
        // This runs after the avatar check so an empty name wins: with an avatar chosen and the
        // text cleared, the button ends disabled.
        if (inputField.text == string.Empty)
        {
            submitButton.interactable = false;
        }
    }

    public void ImageSelect(Toggle imageName)
    {
        if (imageName.isOn)
        {
            // Toggles must be named by their index, so a toggle named "3" gives imageIndex 3, and
            // a non-numeric name makes int.Parse throw. Switching a toggle off leaves the index
            // unchanged.
            imageIndex = int.Parse(imageName.gameObject.name);

            if (inputField.text != string.Empty)
            {
                submitButton.interactable = true;
            }
        }
    }

    public void PressCancel()
    {
    }

    public void InformationFilled()
    {
        // Nothing is saved without both an avatar and a name.
        if (imageIndex == -1 || playerName.text.Trim() == string.Empty)
        {
            return;
        }
        PreferenceManager.PlayerName = playerName.text;
        PreferenceManager.PlayerImageIndex = imageIndex;
    }
}
