using UnityEngine;
using System.Collections.Generic;
using AppStore;

/// <summary>
/// Buys and restores the game's products through the app store. GameManager creates it and owns
/// the retries: offline, the "No internet connection" Retry popup's YES calls GameManager's own
/// RestartPurchase or AgainStartRestorePurchase by name, and they call back in here.
/// </summary>
public class InAppPurchaseManager
{
    #region Private Variables...
    private const float RETRY_DELAY = 0.5f;//Wait before a retry, as the game's other retries.
    private string lastSku;//Product asked for last, bought again by RestartPurchase.
    #endregion

    #region Purchase...
    /// <summary>
    /// Offline, shows the Retry popup instead and keeps sku for RestartPurchase. Online, the store
    /// answers through OnPurchased or OnPurchaseFailed.
    /// </summary>
    public void Purchase(string sku)
    {
        lastSku = sku;
        if (!InternetReachability.isConnected())
        {
            PopUpController.instance.ShowPopUpmessage(Constants.NO_INTERNET_CONNECTION, MessageButtonType.Retry, PurchaseRetryCallBack, string.Empty);
            return;
        }
        // The store's screen sends the app to the background; no resume ad may show on its return.
        AdsHandler.GetInstance().IsPurchasePopUp = false;
        Store.Purchase(sku, OnPurchased, OnPurchaseFailed);
    }

    //Buy the last product asked for again.
    public void RestartPurchase()
    {
        if (string.IsNullOrEmpty(lastSku))
        {
            Debug.LogError("RestartPurchase: no product was asked for");
            return;
        }
        Purchase(lastSku);
    }

    //The store sold the product.
    private void OnPurchased(string sku)
    {
        Debug.Log("Purchased " + sku);
        GrantProduct(sku);
    }

    /// <summary>
    /// A product the store says is already owned is granted, though nothing was bought now. Any
    /// other failure leaves everything as it was.
    /// </summary>
    private void OnPurchaseFailed(string sku, StoreError error)
    {
        Debug.Log("Purchase of " + sku + " failed: " + error);
        if (error == StoreError.AlreadyOwned)
        {
            GrantProduct(sku);
        }
    }

    //YES on the Retry popup of a purchase tries again through GameManager.
    private void PurchaseRetryCallBack(PressedButtonType buttonType)
    {
        switch (buttonType)
        {
            case PressedButtonType.YES:
                GameManager.GetInstance().Invoke("RestartPurchase", RETRY_DELAY);
                break;
            case PressedButtonType.NO:
                break;
        }
    }
    #endregion

    #region Restore...
    /// <summary>
    /// Offline, shows the Retry popup instead. Online, grants what the player owns and then tells
    /// whether anything was restored.
    /// </summary>
    public void Restore()
    {
        if (!InternetReachability.isConnected())
        {
            PopUpController.instance.ShowPopUpmessage(Constants.NO_INTERNET_CONNECTION, MessageButtonType.Retry, RestoreRetryCallBack, string.Empty);
            return;
        }
        AdsHandler.GetInstance().IsPurchasePopUp = false;
        Store.Restore(OnRestored);
    }

    /// <summary>
    /// Restores without any popup: offline it does nothing, online it only grants what is owned.
    /// </summary>
    public void CheckForRestore()
    {
        if (!InternetReachability.isConnected())
        {
            Debug.Log("CheckForRestore: offline, nothing restored");
            return;
        }
        Store.Restore(GrantProducts);
    }

    //The store's answer to Restore.
    private void OnRestored(IList<string> skus)
    {
        GrantProducts(skus);
        string message = skus.Count > 0 ? Constants.ITEM_RESTORED : Constants.NO_ITEM_TO_RESTORED;
        PopUpController.instance.ShowPopUpmessage(message, MessageButtonType.Ok, OkPopUpCallBack, string.Empty);
    }

    //YES on the Retry popup of a restore tries again through GameManager.
    private void RestoreRetryCallBack(PressedButtonType buttonType)
    {
        switch (buttonType)
        {
            case PressedButtonType.YES:
                GameManager.GetInstance().Invoke("AgainStartRestorePurchase", RETRY_DELAY);
                break;
            case PressedButtonType.NO:
                break;
        }
    }
    #endregion

    #region Grant products...
    private void GrantProducts(IList<string> skus)
    {
        foreach (string sku in skus)
        {
            GrantProduct(sku);
        }
    }

    /// <summary>
    /// Remove-ads sets the kept no-ads flag and takes the banner down.
    /// </summary>
    private void GrantProduct(string sku)
    {
        if (sku == Constants.REMOVE_ADS_ID)
        {
            AdsUtility.GetInstance().SetNoAdd();
            AdsHandler.GetInstance().DestoryAds();
        }
    }
    #endregion

    #region Popup callbacks...
    /// <summary>
    /// Closes an Ok popup on YES, as SettingsPopUpController does: NoPressed sends this callback a
    /// NO, which does nothing.
    /// </summary>
    private void OkPopUpCallBack(PressedButtonType buttonType)
    {
        switch (buttonType)
        {
            case PressedButtonType.YES:
                PopUpController.instance.NoPressed();
                break;
            case PressedButtonType.NO:
                break;
        }
    }
    #endregion
}
