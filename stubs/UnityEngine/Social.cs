// Stand-in for Unity's social API (UnityEngine.Social and the UnityEngine.SocialPlatforms
// interfaces it hands out): the active social platform, its local user and its leaderboards.
// A platform plugin (the Play Games stand-in) takes over by setting Social.Active. Until one does,
// a platform with no service answers: the user never signs in and no scores load.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform active;

        /// <summary>The platform that Social's calls go to; set back to null it is the no-service one.</summary>
        public static ISocialPlatform Active
        {
            get
            {
                if (active == null)
                {
                    active = new NoServicePlatform();
                }
                return active;
            }
            set { active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static ILeaderboard CreateLeaderboard()
        {
            return Active.CreateLeaderboard();
        }

        /// <summary>The platform in force before any plugin is activated: nothing succeeds.</summary>
        private sealed class NoServicePlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser
            {
                get { return this; }
            }

            public bool authenticated
            {
                get { return false; }
            }

            public void Authenticate(Action<bool> callback)
            {
                callback?.Invoke(false);
            }

            public ILeaderboard CreateLeaderboard()
            {
                return new NoServiceLeaderboard();
            }
        }

        private sealed class NoServiceLeaderboard : ILeaderboard
        {
            public string id { get; set; }

            public void LoadScores(Action<bool> callback)
            {
                callback?.Invoke(false);
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>A social service: its signed-in user and its leaderboards.</summary>
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        ILeaderboard CreateLeaderboard();
    }

    /// <summary>The player on this device; Authenticate answers through the callback.</summary>
    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }

    /// <summary>A leaderboard named by id; LoadScores answers whether the scores loaded.</summary>
    public interface ILeaderboard
    {
        string id { get; set; }

        void LoadScores(Action<bool> callback);
    }
}
