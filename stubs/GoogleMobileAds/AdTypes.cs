// Stand-in for the Google Mobile Ads (AdMob) SDK: the request, size, position and event-argument
// types that banners and interstitials take. A request carries nothing; the stand-in's ads only
// look at the connection.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>An ad request, made only through its Builder.</summary>
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");

        private readonly string name;

        private AdSize(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum AdPosition
    {
        Bottom
    }

    /// <summary>Why an ad did not load.</summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>Named by the SDK's native-ad client interface; nothing raises it here.</summary>
    public class CustomNativeEventArgs : EventArgs
    {
    }
}
