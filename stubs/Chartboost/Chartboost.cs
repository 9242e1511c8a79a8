// Stand-in for the Chartboost ads SDK (ChartboostSDK): interstitials and More Apps per location.
// Caching an interstitial succeeds online (didCacheInterstitial) and fails offline
// (didFailToLoadInterstitial); showing a cached one prints "ads: chartboost interstitial (LOCATION)"
// and raises didDisplayInterstitial, then didCloseInterstitial at once. More Apps caches online and
// shows when cached, printing "ads: chartboost more apps (LOCATION)". A shown ad is used up and has
// to be cached again. Events are raised synchronously, except that one raised while a handler is
// running waits until that handler returns, so a handler that shows or caches again does not
// recurse into itself.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public static class Chartboost
    {
        private static readonly HashSet<CBLocation> cachedInterstitials = new HashSet<CBLocation>();
        private static readonly HashSet<CBLocation> cachedMoreApps = new HashSet<CBLocation>();
        private static readonly Queue<Action> pendingEvents = new Queue<Action>();
        private static bool raising;

        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;
        public static event Action<CBLocation> didDisplayInterstitial;

        /// <summary>An interstitial already cached at the location is reported cached again.</summary>
        public static void cacheInterstitial(CBLocation location)
        {
            if (cachedInterstitials.Contains(location) || IsOnline())
            {
                cachedInterstitials.Add(location);
                Raise(() => didCacheInterstitial?.Invoke(location));
            }
            else
            {
                Raise(() => didFailToLoadInterstitial?.Invoke(location, CBImpressionError.InternetUnavailable));
            }
        }

        /// <summary>Does nothing when no interstitial is cached at the location.</summary>
        public static void showInterstitial(CBLocation location)
        {
            if (!cachedInterstitials.Remove(location))
            {
                return;
            }
            Console.WriteLine("ads: chartboost interstitial (" + location + ")");
            Raise(() => didDisplayInterstitial?.Invoke(location));
            Raise(() => didCloseInterstitial?.Invoke(location));
        }

        /// <summary>Offline nothing is cached.</summary>
        public static void cacheMoreApps(CBLocation location)
        {
            if (IsOnline())
            {
                cachedMoreApps.Add(location);
            }
        }

        public static bool hasMoreApps(CBLocation location)
        {
            return cachedMoreApps.Contains(location);
        }

        /// <summary>Does nothing when More Apps is not cached at the location.</summary>
        public static void showMoreApps(CBLocation location)
        {
            if (cachedMoreApps.Remove(location))
            {
                Console.WriteLine("ads: chartboost more apps (" + location + ")");
            }
        }

        private static bool IsOnline()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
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

    /// <summary>A named place in the game where an ad shows; the instances below are the only ones.</summary>
    public sealed class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        public static readonly CBLocation MainMenu = new CBLocation("MainMenu");
        public static readonly CBLocation GameOver = new CBLocation("GameOver");

        private readonly string name;

        private CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>Why an interstitial did not cache.</summary>
    public enum CBImpressionError
    {
        InternetUnavailable
    }
}
