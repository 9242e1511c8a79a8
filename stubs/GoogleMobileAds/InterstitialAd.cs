// Stand-in for the Google Mobile Ads (AdMob) SDK's interstitial: loading succeeds online
// (OnAdLoaded) and fails offline (OnAdFailedToLoad); showing a loaded ad prints
// "ads: admob interstitial" and closes it at once (OnAdClosed). A shown ad has to be loaded again.
// Events are raised synchronously, except that one raised while a handler is running waits until
// that handler returns, so a handler that shows or loads again does not recurse into itself.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private static readonly Queue<Action> pendingEvents = new Queue<Action>();
        private static bool raising;

        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            // The unit id picks which ad a real device gets; here every ad is alike.
        }

        public void LoadAd(AdRequest request)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                loaded = true;
                Raise(() => OnAdLoaded?.Invoke(this, EventArgs.Empty));
            }
            else
            {
                loaded = false;
                AdFailedToLoadEventArgs args = new AdFailedToLoadEventArgs { Message = "Network error" };
                Raise(() => OnAdFailedToLoad?.Invoke(this, args));
            }
        }

        /// <summary>Does nothing when no ad is loaded.</summary>
        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Console.WriteLine("ads: admob interstitial");
            Raise(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }

        private static void Raise(Action raiseEvent)
        {
            pendingEvents.Enqueue(raiseEvent);
            if (raising)
            {
                return;
            }
            raising = true;
            try
            {
                while (pendingEvents.Count > 0)
                {
                    pendingEvents.Dequeue()();
                }
            }
            finally
            {
                raising = false;
                pendingEvents.Clear();
            }
        }
    }
}
