// Stand-in for the Google Mobile Ads (AdMob) SDK's banner view: loading succeeds online and fails
// offline; a loaded banner is on screen until hidden, as on a device. It prints "ads: banner shown"
// or "ads: banner hidden" each time it appears or goes away, and nothing otherwise.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private bool loaded;
        private bool visible = true;
        private bool onScreen;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            // The unit id picks which ad a real device gets; here every ad is alike.
        }

        /// <summary>Offline the request fails and the banner stays empty.</summary>
        public void LoadAd(AdRequest request)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                loaded = true;
            }
            UpdateScreen();
        }

        public void Show()
        {
            visible = true;
            UpdateScreen();
        }

        public void Hide()
        {
            visible = false;
            UpdateScreen();
        }

        private void UpdateScreen()
        {
            bool nowOnScreen = loaded && visible;
            if (nowOnScreen == onScreen)
            {
                return;
            }
            onScreen = nowOnScreen;
            Console.WriteLine(onScreen ? "ads: banner shown" : "ads: banner hidden");
        }
    }
}
