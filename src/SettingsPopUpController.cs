/*
 * Opens the remove-ads purchase or restore flow when GetNoAdd returns 0. Otherwise it shows an Ok
 * popup saying that step is already done.
 */
using UnityEngine;
using UnityEngine.UI;
public class SettingsPopUpController : MonoBehaviour
{
	public Image NoAdsImage;
	public Sprite adsPurchased;
	void OnEnable()
	{
	}

	public void ClickRemoveAds()
	{
		if (AdsUtility.GetInstance().GetNoAdd() == 0)
		{
			UIManager.Instance.PressNoads();
			return;
		}
		PopUpController.instance.ShowPopUpmessage("Already purchased", MessageButtonType.Ok, new ButtonPressed(PopUpCallBack));
	}

	public void ClickToRestoreRemoveAds()
	{
		if (AdsUtility.GetInstance().GetNoAdd() == 0)
		{
			UIManager.Instance.PressRestore();
			return;
		}
		PopUpController.instance.ShowPopUpmessage("Already Restored", MessageButtonType.Ok, new ButtonPressed(PopUpCallBack));
	}
	void PopUpCallBack(PressedButtonType buttonType)
	{
		switch (buttonType)
		{
			case PressedButtonType.YES:
				// Pressing Ok runs this with YES. NoPressed then calls it again with NO, which
				// does nothing, and hides the popup.
				PopUpController.instance.NoPressed();
				break;
			case PressedButtonType.NO:
				break;
		}
	}
}
