// Stand-in for the Google Play Games plugin (namespace GooglePlayGames): no Google service is reached.
// PlayGamesPlatform is the in-memory platform behind UnityEngine.Social (see Social.cs): Activate makes it
// the active one, IncrementAchievement keeps the steps per achievement id and calls back.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled { get; set; }

        private PlayGamesPlatform()
        {
        }

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Engine.Print("google play games: activated");
            return Instance;
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            SocialStandIn.IncrementAchievement(achievementID, steps, callback);
        }
    }
}
