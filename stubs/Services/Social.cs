// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms) as backed by Google Play
// Games: no server is reached. A local player signs in; scores and achievement progress are kept in memory
// per id and reported to the callbacks; the leaderboard and achievement screens print what is kept.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    // The in-memory platform behind Social and GooglePlayGames.PlayGamesPlatform.
    internal static class SocialStandIn
    {
        internal class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                // Sign-in always succeeds at once in this stub, while the real sign-in can fail
                // and pass false to the callback.
                authenticated = true;
                Engine.Print("social: signed in as Local player");
                callback(true);
            }
        }

        private class Achievement
        {
            internal double percent;
            internal int steps;
            internal bool progressReported;
            internal bool stepsReported;
        }

        internal static readonly LocalUser localUser = new LocalUser();
        private static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        private static readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();

        private static bool SignedIn(string what, Action<bool> callback)
        {
            if (localUser.authenticated)
            {
                return true;
            }
            Engine.Print("social: not signed in, " + what + " not reported");
            callback(false);
            return false;
        }

        private static Achievement AchievementFor(string id)
        {
            Achievement achievement;
            if (!achievements.TryGetValue(id, out achievement))
            {
                achievement = new Achievement();
                achievements[id] = achievement;
            }
            return achievement;
        }

        // A leaderboard keeps the player's best score.
        internal static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!SignedIn("score " + score + " for " + board, callback))
            {
                return;
            }
            long best;
            if (!scores.TryGetValue(board, out best) || score > best)
            {
                scores[board] = score;
            }
            Engine.Print("social: score " + score + " reported to " + board + " (best " + scores[board] + ")");
            callback(true);
        }

        // Achievement progress in percent; it never goes back.
        internal static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!SignedIn("progress of " + achievementID, callback))
            {
                return;
            }
            Achievement achievement = AchievementFor(achievementID);
            achievement.percent = Math.Max(achievement.percent, progress);
            achievement.progressReported = true;
            Engine.Print("social: achievement " + achievementID + " progress " + Percent(achievement.percent));
            callback(true);
        }

        // Steps added to an incremental achievement.
        internal static void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            if (!SignedIn(steps + " steps of " + achievementID, callback))
            {
                return;
            }
            Achievement achievement = AchievementFor(achievementID);
            // Steps grow without limit in this stub, while Google Play Games stops an incremental
            // achievement at its total number of steps.
            achievement.steps += steps;
            achievement.stepsReported = true;
            Engine.Print("social: achievement " + achievementID + " +" + steps + " steps (" + achievement.steps + " steps)");
            callback(true);
        }

        internal static void ShowLeaderboardUI()
        {
            // Prints the kept best scores in this stub instead of opening the platform's
            // leaderboard screen.
            List<string> ids = new List<string>(scores.Keys);
            ids.Sort(StringComparer.Ordinal);
            Engine.Print("social: leaderboards of Local player (" + ids.Count + ")");
            foreach (string id in ids)
            {
                Engine.Print("social:   " + id + " = " + scores[id]);
            }
        }

        internal static void ShowAchievementsUI()
        {
            // Prints the kept progress in this stub instead of opening the platform's achievements
            // screen.
            List<string> ids = new List<string>(achievements.Keys);
            ids.Sort(StringComparer.Ordinal);
            Engine.Print("social: achievements of Local player (" + ids.Count + ")");
            foreach (string id in ids)
            {
                Achievement achievement = achievements[id];
                string kept = "";
                if (achievement.progressReported)
                {
                    kept = Percent(achievement.percent);
                }
                if (achievement.stepsReported)
                {
                    kept += (kept.Length > 0 ? ", " : "") + achievement.steps + " steps";
                }
                Engine.Print("social:   " + id + " = " + kept);
            }
        }

        private static string Percent(double percent)
        {
            return percent.ToString("0.##", CultureInfo.InvariantCulture) + "%";
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser
        {
            get { return SocialStandIn.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            SocialStandIn.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            SocialStandIn.ReportProgress(achievementID, progress, callback);
        }

        public static void ShowLeaderboardUI()
        {
            SocialStandIn.ShowLeaderboardUI();
        }

        public static void ShowAchievementsUI()
        {
            SocialStandIn.ShowAchievementsUI();
        }
    }
}
