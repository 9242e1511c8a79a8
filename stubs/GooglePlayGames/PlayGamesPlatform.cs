// Stand-in for the Google Play Games plugin (GooglePlayGames.PlayGamesPlatform): Activate makes it
// UnityEngine.Social.Active; signing in succeeds online and fails offline; leaderboard scores (the
// best per board) and achievement progress (the highest per achievement) are kept in memory by id.
// It prints, one line each:
//   "play games: signed in" | "play games: sign-in failed"
//   "play games: score SCORE reported to BOARD"
//   "play games: achievement ID progress PROGRESS"
//   "play games: leaderboard BOARD: SCORE" (or "...: no score"); with no board id,
//     "play games: leaderboards: BOARD SCORE, ..." (or "...: none")
//   "play games: achievements: ID PROGRESS, ..." (or "...: none")
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;

        private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        private readonly SortedDictionary<string, long> scores = new SortedDictionary<string, long>(StringComparer.Ordinal);
        private readonly SortedDictionary<string, double> achievements = new SortedDictionary<string, double>(StringComparer.Ordinal);

        private PlayGamesPlatform()
        {
            // Only Instance makes the platform.
        }

        /// <summary>Kept for the game's call; the stand-in logs nothing more when it is set.</summary>
        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public ILeaderboard CreateLeaderboard()
        {
            return new PlayGamesLeaderboard(user);
        }

        /// <summary>Signed out, nothing is kept and the callback gets false.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated)
            {
                callback?.Invoke(false);
                return;
            }
            long kept;
            if (!scores.TryGetValue(board, out kept) || score > kept)
            {
                scores[board] = score;
            }
            Console.WriteLine("play games: score " + score + " reported to " + board);
            callback?.Invoke(true);
        }

        /// <summary>Signed out, nothing is kept and the callback gets false.</summary>
        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            if (!user.authenticated)
            {
                callback?.Invoke(false);
                return;
            }
            double kept;
            if (!achievements.TryGetValue(achievementId, out kept) || progress > kept)
            {
                achievements[achievementId] = progress;
            }
            Console.WriteLine("play games: achievement " + achievementId + " progress " + Format(progress));
            callback?.Invoke(true);
        }

        /// <summary>With no board id, every board is shown.</summary>
        public void ShowLeaderboardUI(string board)
        {
            if (board == null)
            {
                Console.WriteLine("play games: leaderboards: " + List(scores.Select(s => s.Key + " " + s.Value)));
                return;
            }
            long kept;
            Console.WriteLine("play games: leaderboard " + board + ": "
                + (scores.TryGetValue(board, out kept) ? kept.ToString(CultureInfo.InvariantCulture) : "no score"));
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("play games: achievements: " + List(achievements.Select(a => a.Key + " " + Format(a.Value))));
        }

        private static string List(IEnumerable<string> items)
        {
            string joined = string.Join(", ", items);
            return joined.Length == 0 ? "none" : joined;
        }

        private static string Format(double progress)
        {
            return progress.ToString(CultureInfo.InvariantCulture);
        }

        private static bool IsOnline()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        /// <summary>The player on this device; once signed in, stays signed in.</summary>
        private sealed class PlayGamesLocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                if (IsOnline())
                {
                    authenticated = true;
                    Console.WriteLine("play games: signed in");
                }
                else
                {
                    Console.WriteLine("play games: sign-in failed");
                }
                callback?.Invoke(authenticated);
            }
        }

        /// <summary>Loading scores succeeds when signed in and online.</summary>
        private sealed class PlayGamesLeaderboard : ILeaderboard
        {
            private readonly PlayGamesLocalUser user;

            public PlayGamesLeaderboard(PlayGamesLocalUser user)
            {
                this.user = user;
            }

            public string id { get; set; }

            public void LoadScores(Action<bool> callback)
            {
                callback?.Invoke(user.authenticated && IsOnline());
            }
        }
    }
}
