// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): initializing succeeds online and
// fails offline; a placement is ready when initialized and online; showing a video prints it and
// the video is watched to the end at once (resultCallback gets Finished).
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        /// <summary>Offline the call does nothing, and isInitialized stays false.</summary>
        public static void Initialize(string gameId)
        {
            if (IsOnline())
            {
                isInitialized = true;
            }
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized && IsOnline();
        }

        /// <summary>A placement that is not ready answers Failed and shows nothing.</summary>
        public static void Show(string placementId, ShowOptions options)
        {
            Action<ShowResult> callback = options == null ? null : options.resultCallback;
            if (!IsReady(placementId))
            {
                callback?.Invoke(ShowResult.Failed);
                return;
            }
            Console.WriteLine("ads: unity video (" + placementId + ")");
            callback?.Invoke(ShowResult.Finished);
        }

        private static bool IsOnline()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }

    public class ShowOptions
    {
        /// <summary>Told how the video ended.</summary>
        public Action<ShowResult> resultCallback { get; set; }
    }

    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
