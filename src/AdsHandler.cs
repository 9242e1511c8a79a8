/*
 * Runs the app's ads from three providers: Chartboost interstitials and a more-apps page, an AdMob
 * bottom banner with an interstitial, and Unity Ads rewarded video. Start calls IntializeADs,
 * which caches everything through CallCacheOfAds, or hides the banner once AdsUtility reports the
 * no-ads flag. SDK callbacks set the ready flags, and the show methods read them, trying
 * Chartboost first and AdMob second. Game time is frozen while an interstitial is on screen and
 * restored when it closes. Each close or cache schedules ResetAdVariable, which re-arms the ad
 * shown on resume.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using System;
using ChartboostSDK;

public class AdsHandler : MonoBehaviour
{
	/// <summary>
	/// Raised only from ResultCallback, and only for a Finished rewarded video started by VideoAds.
	/// </summary>
	public delegate void OnAdCompletion ();
	
	public OnAdCompletion onAdCompletion;

    /// <summary>
    /// Only fired by didCacheInterstitial, when a main-menu ad was asked for before it had cached.
    /// </summary>
    public delegate void OnAdLoad(CBLocation cbLocation);

    /// <summary>
    /// Holds ShowInterstitialAd while the component is enabled, so didCacheInterstitial can call it
    /// without a null check.
    /// </summary>
    public OnAdLoad onAdLoad;

	BannerView portraitBanner;
	BannerView landscapeBanner;
	AdRequest req;
	InterstitialAd interstitial;
	
	private static AdsHandler instance;
	/// <summary>
	/// isChartboostMainMenu and isChartboostGameOver mean a Chartboost interstitial is cached
	/// there, and isAdmobInt means the AdMob interstitial has loaded. isCBMainMenuClicked records a
	/// main-menu request made while nothing was ready. isCBGoogle means Chartboost failed during
	/// that wait, so AdLoadedGoogle should show AdMob when it arrives.
	/// </summary>
	bool isChartboostMainMenu, isChartboostGameOver,isChartBoostHomeScreen,isAdmobInt,isCBMainMenuClicked,isCBGoogle,isPurchasePopUp;

    bool isReadyToShowAd = true;

	bool readyToShowChartboost ;

	/// <summary>
	/// Finds the first AdsHandler in the scene on first use and caches it, and returns null if the
	/// scene has none.
	/// </summary>
	public static AdsHandler GetInstance ()
	{
		if (instance == null) {
			instance = FindObjectOfType<AdsHandler> ();                 
		}
		
		return instance;
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps one handler per event when the
	/// component is toggled off and on.
	/// </summary>
	void OnEnable ()
	{
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;

        onAdLoad += ShowInterstitialAd;
		
	}

	void OnDisable ()
	{
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
        
        onAdLoad -= ShowInterstitialAd;
        
        // interstitial is null until AdmobInterstitialCache has run, and only the current object's
        // handlers are removed.
        if (interstitial != null) {
			interstitial.OnAdLoaded -= AdLoadedGoogle;
			interstitial.OnAdFailedToLoad -= AdFailedToLoadGoogle;
			interstitial.OnAdClosed -= AdClosedGoogle;
		}
		
	}

	void didCloseMoreApps (CBLocation location)
	{
	}

    
    /// <summary>
    /// On resume, shows the main-menu ad only on the main menu and only after ResetAdVariable has
    /// set both flags. The flag is cleared first so repeated resumes don't stack ads.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("ApplocationPausecalled" + pauseStatus + "isreadyToShowAdd" + isReadyToShowAd + "ispurcahsePopup" + isPurchasePopUp);
        if (!pauseStatus && isReadyToShowAd&&isPurchasePopUp)
        {
            if (GameManager.GetInstance().CurState == GameState.MainMenu)
            {
                isReadyToShowAd = false;
                ChartboostMainMenuOverHome();
            }
        }
    }

	/// <summary>
	/// Clears the cached main-menu flag and any pending AdMob fallback, and cancels any scheduled
	/// call of this method.
	/// </summary>
	public void RestartInterstitialMainMenu ()
	{
		isChartboostMainMenu = false;
		isCBGoogle = false;
		CancelInvoke ("RestartInterstitialMainMenu");
	}

	/// <summary>
	/// Prefers Chartboost, then AdMob, and does nothing if neither is ready. Each flag is cleared
	/// on use, so a second call can't show the same ad again.
	/// </summary>
	public void ChartboostMainMenuOverHome ()
	{
		if (AdsUtility.GetInstance ().GetNoAdd () == 0) {
            if (isChartboostMainMenu)
            {
                Debug.Log("ChartboostMainMenuOverHome");
                Chartboost.showInterstitial(CBLocation.MainMenu);
                isChartboostMainMenu = false;

            } else if (isAdmobInt) {
				isAdmobInt = false;
				
				Debug.Log ("GoogleInterstitial");
				interstitial.Show ();
			}
		}
		

	}


	void Start ()
	{
		IntializeADs ();
	}

	/// <summary>
	/// With ads purchased away, the banner is hidden instead of loading anything.
	/// </summary>
	public void IntializeADs ()
	{
		if (AdsUtility.GetInstance ().GetNoAdd () == 0) {
            Debug.Log("CallCacheAds");
            CallCacheOfAds ();
		} else {
			DestoryAds ();
		}
	}



	public void CallCacheOfAds ()
	{
		if (AdsUtility.GetInstance ().GetNoAdd () == 0) {
			// Skips Chartboost only when both interstitials are cached. For example, a cached
			// main-menu ad with no game-over ad still recaches all three placements.
			if (!isChartboostMainMenu || !isChartboostGameOver) {
				ChartboostCache ();
			}
			// Replaces the interstitial field with a new object and starts loading it.
			AdmobInterstitialCache ();
			
			Admob ();
            UnityAdsCache();
		}
	}
    /// <summary>
    /// Write-only: the only reader is the OnApplicationPause gate, which ResetAdVariable also sets
    /// back to true.
    /// </summary>
    public bool IsPurchasePopUp
    {
		set { isPurchasePopUp = value; }
	}
	/// <summary>
	/// Called with 1 after every ad close or cache, so the resume ad is re-armed one second later.
	/// </summary>
	public void InvokeResetAds (int waitTime)
	{
		Invoke ("ResetAdVariable", waitTime);
	}

    

	void ResetAdVariable ()
	{
		Debug.Log("ResetAdVAriable");
        isReadyToShowAd = true;
        isPurchasePopUp = true;

	}



    /// <summary>
    /// Shows directly, with no check of the cache flags or the no-ads setting.
    /// </summary>
    public void ShowInterstitialAd(CBLocation cbLocation)
    {
        Chartboost.showInterstitial(cbLocation);

    }
	void ChartboostCache ()
	{
        // Results come back through didCacheInterstitial and didFailToLoadInterstitial.
        Chartboost.cacheMoreApps(CBLocation.Default);
        Chartboost.cacheInterstitial(CBLocation.GameOver);
		Chartboost.cacheInterstitial (CBLocation.MainMenu);
	}


    /// <summary>
    /// Uses the Android game ID whatever the platform. VideoAds calls this again when the video
    /// isn't ready.
    /// </summary>
    void UnityAdsCache()
    {
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(AdsUtility.GetInstance().UnityAdID_Android);
        }

    }
	 
	/// <summary>
	/// When online, this cancels any retry still queued and shows the cached page; if the page
	/// isn't cached, it starts caching and the user must ask again. When offline, Retry calls this
	/// method again after 0.5 s, so the prompt repeats until there is a connection.
	/// </summary>
	public void ChartboostMoreAppsShow ()
	{
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            CancelInvoke("ChartboostMoreAppsShow");
            if (Chartboost.hasMoreApps(CBLocation.Default))
            {
                Chartboost.showMoreApps(CBLocation.Default);
            }
            else
            {
                Chartboost.cacheMoreApps(CBLocation.Default);
            }
        }
        else {
            PopUpController.instance.ShowPopUpmessage(Constants.NO_INTERNET_CONNECTION, MessageButtonType.Retry, (buttonType) =>
            {
                switch(buttonType)
                {
                    case PressedButtonType.YES:
                        Invoke("ChartboostMoreAppsShow", 0.5f);
                        break;
                    case PressedButtonType.NO:
                        break;
                   
                }


            },string.Empty);
        }


       
	}

	/// <summary>
	/// Freezes gameplay while the ad is on screen; didCloseInterstitial sets the time scale back to
	/// 1.
	/// </summary>
	void didDisplayInterstitial (CBLocation location)
	{
		Debug.Log ("Location : " + location);
		Time.timeScale = 0;
	}

	/// <summary>
	/// Restores time, re-arms the resume ad one second later, and recaches the placement that just
	/// closed. The Default location is recached as more-apps rather than as an interstitial.
	/// </summary>
	void didCloseInterstitial (CBLocation location)
	{
		Time.timeScale = 1;

		InvokeResetAds (1);

		if (CBLocation.MainMenu == location) {
			CBCacheWithLocation (CBLocation.MainMenu);
		} 
		if (CBLocation.GameOver == location) {
			CBCacheWithLocation (CBLocation.GameOver);
		} 
		if (CBLocation.Default == location) {
			CBMoreAppCacheWithLocation (CBLocation.Default);
		}

	}
	
	void CBCacheWithLocation (CBLocation location)
	{
		
		Chartboost.cacheInterstitial (location);
		
	
	}
	
	void CBMoreAppCacheWithLocation (CBLocation location)
	{
		Chartboost.cacheMoreApps (location);
	}

	/// <summary>
	/// If the user asked for the main-menu ad while it was loading, onAdLoad shows it at once
	/// through ShowInterstitialAd.
	/// </summary>
	public void didCacheInterstitial (CBLocation location)
	{
		if (CBLocation.MainMenu == location) {
			isChartboostMainMenu = true;
			if (isCBMainMenuClicked) {
				onAdLoad(CBLocation.MainMenu);
				isCBMainMenuClicked = false;
			}
			
		
		}
		if (CBLocation.GameOver == location) {
			isChartboostGameOver = true;
		
		}
		InvokeResetAds (1);
	}
	
	/// <summary>
	/// With a main-menu request pending, this falls back to an AdMob ad that is already loaded.
	/// Otherwise it sets isCBGoogle so AdLoadedGoogle shows one later; isCBMainMenuClicked stays
	/// set in that branch.
	/// </summary>
	public void didFailToLoadInterstitial (CBLocation location, CBImpressionError error)
	{
		GameManager.GetInstance ().HideIndicator ();
		
		if (CBLocation.MainMenu == location) {
			isChartboostMainMenu = false;
			if (isCBMainMenuClicked) {
				if (isAdmobInt) {
					Debug.Log ("FailToLoad");
					interstitial.Show ();
					isCBMainMenuClicked = false;
				} else {
					isCBGoogle = true;	
				}
				
			}
		}
		if (CBLocation.GameOver == location) {
			isChartboostGameOver = false;      
		}
		
	}
	
	/// <summary>
	/// Chartboost first, then AdMob, otherwise nothing. Unlike the main-menu path,
	/// isChartboostGameOver isn't cleared here; only a failed load clears it.
	/// </summary>
	public void ShowChartboostGameover ()
    {
     
		if (AdsUtility.GetInstance ().GetNoAdd () == 0) {
			if (isChartboostGameOver) {
				Chartboost.showInterstitial (CBLocation.GameOver);
			}
			else if (isAdmobInt) {
				interstitial.Show ();
			}
		
		} else {
			return;
		}
		
		
	}



	public void CacheAds ()
	{
		
	}

	public void DestroyAds ()
	{
	}

	/// <summary>
	/// When nothing is ready, this marks the request and reruns caching, so whichever provider's
	/// callback arrives first shows the ad.
	/// </summary>
	public void ShowChartboostMainMenu ()
	{
       
        
        if (AdsUtility.GetInstance().GetNoAdd() == 0) {
			if (isChartboostMainMenu) {
                ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.MainMenu);

            } else if (isAdmobInt) {
                interstitial.Show ();
			} else {
                isCBMainMenuClicked = true;
				IntializeADs ();
			}
		
		} else {
			return;
		}
	}

	/// <summary>
	/// Uses the Android ad unit ID and wires the load, fail and close handlers before the first
	/// load starts.
	/// </summary>
	public void AdmobInterstitialCache ()
	{
        string adId = AdsUtility.GetInstance().admob_Interstitial_Android_ID;
        interstitial = new InterstitialAd(adId);
        interstitial.OnAdLoaded += this.AdLoadedGoogle;
        interstitial.OnAdFailedToLoad += this.AdFailedToLoadGoogle;
        interstitial.OnAdClosed += this.AdClosedGoogle;

        LoadInterstitial();
	}

	/// <summary>
	/// Needs interstitial to exist already. AdClosedGoogle reuses the same object to load the next
	/// ad.
	/// </summary>
	public void LoadInterstitial ()
	{
		AdRequest request = new AdRequest.Builder ().Build ();
		interstitial.LoadAd (request);
	  
	}
	
	/// <summary>
	/// Shows the ad at once only when a Chartboost failure left a main-menu request waiting, and
	/// freezes time for the display.
	/// </summary>
	void AdLoadedGoogle (object sender, System.EventArgs e)
	{
		isAdmobInt = true;
		if (isCBGoogle) {
			interstitial.Show ();
			Time.timeScale = 0;
			isCBGoogle = false;
		}
		
	}

	/// <summary>
	/// Drops a pending AdMob fallback, so an ad that loads later won't pop up.
	/// </summary>
	public void CancelAds ()
	{
		isCBGoogle = false;
	}
	
	void AdFailedToLoadGoogle (object sender, AdFailedToLoadEventArgs e)
	{
		isAdmobInt = false;
	}
	
	/// <summary>
	/// Restores time, re-arms the resume ad, and loads the next ad into the same object.
	/// </summary>
	void AdClosedGoogle (object sender, System.EventArgs e)
	{
		Time.timeScale = 1;
		InvokeResetAds (1);
		LoadInterstitial ();

	}
	
	/// <summary>
	/// The banner is created and loaded only once, then reused. It stays hidden until the tutorial
	/// is complete and during gameplay.
	/// </summary>
	void Admob ()
	{
		if (portraitBanner == null) {
           
				portraitBanner = new BannerView (AdsUtility.GetInstance().admob_baner_Android_ID, AdSize.SmartBanner, AdPosition.Bottom);
			
			req = new AdRequest.Builder ().Build ();
			portraitBanner.LoadAd (req);
		}
		if (!PreferenceManager.IsTutorialComplete || GameManager.GetInstance().CurState == GameState.GamePlay) {
			HideAdMob ();
		}
	}
	
	/// <summary>
	/// With no banner yet, IntializeADs creates one; Admob may then hide it again depending on
	/// tutorial and game state.
	/// </summary>
	public void ShowAdMob ()
    {
        
		if (AdsUtility.GetInstance ().GetNoAdd () == 0) {
            Debug.Log("ShowAdMob");
			if (portraitBanner != null){
				portraitBanner.Show ();


            }
            else{
                 IntializeADs();
            }
		} else {
			return;
		}
		
		
		
	}

	public void HideAdMob ()
	{
		if (portraitBanner != null){

            
            portraitBanner.Hide ();
        }
	}
	
	/// <summary>
	/// Only hides the banner; the BannerView stays in portraitBanner so ShowAdMob can show it
	/// again.
	/// </summary>
	public void DestoryAds ()
	{
		if (portraitBanner != null) {
			portraitBanner.Hide ();

		}
	}

	/// <summary>
	/// If the video isn't ready, this starts Unity Ads initialization and returns without retrying.
	/// Offline, the Retry button calls this method again after 0.5 s.
	/// </summary>
	public void VideoAds ()
	{
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                ShowOptions options = new ShowOptions();
                options.resultCallback += ResultCallback;

                Advertisement.Show("rewardedVideo", options);
            }
            else
            {
                UnityAdsCache();
            }
        } else
        {
            PopUpController.instance.ShowPopUpmessage(Constants.NO_INTERNET_CONNECTION, MessageButtonType.Retry, (buttonType) =>
            {
                switch (buttonType)
                {
                    case PressedButtonType.YES:
                        Invoke("VideoAds", 0.5f);
                        break;
                    case PressedButtonType.NO:
                        break;

                }


            }, string.Empty);
        }
    }
    /// <summary>
    /// Only a Finished result raises onAdCompletion; Failed and Skipped are just logged.
    /// </summary>
    private void ResultCallback(ShowResult result)
    {
        if (result == ShowResult.Finished )
        {
            if (onAdCompletion != null)
            {
                onAdCompletion();
            }
        }
        else if (result == ShowResult.Failed)
        {
            Debug.Log("VIDEO FAILED");
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.Log("VIDEO SKIPPED");
        }

        if (result == ShowResult.Finished)
        {
            Debug.Log("Video watch");
            ShowOptions options = new ShowOptions();
            options.resultCallback -= ResultCallback;
        }
    }


    /// <summary>
    /// Unlike VideoAds, this checks no connection and raises no completion event, and it does
    /// nothing if the video isn't ready.
    /// </summary>
    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions
            {
                resultCallback = HandleShowResult
            };

            Advertisement.Show("rewardedVideo", options);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");

                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

}
