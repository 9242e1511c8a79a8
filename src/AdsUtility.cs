/*
 * Holds the ad unit and game IDs set on the component and keeps two PlayerPrefs flags. A stored
 * "NoAds" of 1 makes GetNoAdd return 1, and the ad handler then skips every ad.
 */
using UnityEngine;

public class AdsUtility : MonoBehaviour
{
	
	public string admob_baner_Android_ID;
	public string admob_baner_IOS_ID;
	public string admob_Interstitial_Android_ID;
	public string admob_Interstitial_IOS_ID;

    public string UnityAdID_Android;
    public string UnityAdID_IOS;
	
	static AdsUtility instance;
	
	public static AdsUtility GetInstance ()
	{
		if (instance == null) {
			instance = FindObjectOfType<AdsUtility> ();                 
		}
		return instance;
	}
	
	public void SetNoAdd ()
	{
		PlayerPrefs.SetInt ("NoAds", 1);
	}
	
	public int GetNoAdd ()
	{
		// Returns 0 when the key was never written, meaning ads are on.
		return PlayerPrefs.GetInt ("NoAds", 0);  
	}
	
	public void SetFirstTime ()
	{
		PlayerPrefs.SetInt ("GetFirstTime", 1);
	}
	
	public int GetFirstTime ()
	{
		// Without a default, an unset key reads as 0.
		return PlayerPrefs.GetInt ("GetFirstTime");  
	}
	
	
}
