// Stand-in for the sign-in and achievements service (the engine's Social API with the Google Play
// Games platform behind it): sign-in succeeds unless a test sets SignInFails, reported
// achievements are kept and listed by the achievements screen.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                Console.WriteLine(SignInFails ? "(sign-in failed)" : "(signed in)");
                callback(!SignInFails);
            }
        }

        /// <summary>
        /// A test sets it to make the sign-in fail.
        /// </summary>
        public static bool SignInFails;

        /// <summary>
        /// The achievement ids reported, in order.
        /// </summary>
        public static readonly List<string> Reported = new List<string>();

        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!Reported.Contains(achievementID))
            {
                Reported.Add(achievementID);
            }
            callback(true);
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("(achievements) " + (Reported.Count == 0 ? "none" : string.Join(", ", Reported)));
        }

        internal static void Reset()
        {
            SignInFails = false;
            Reported.Clear();
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;

        /// <summary>
        /// Makes this platform the one behind Social; here it always is.
        /// </summary>
        public static void Activate()
        {
        }
    }
}
