// Stands in for the Google Play Games plugin: the Social platform over the client chosen by the
// project's PlayGamesClientFactory, the editor's DummyClient, and the device's NativeClient whose
// AndroidClient signs in and keeps each unlocked achievement id.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;
        readonly IPlayGamesClient client;

        PlayGamesPlatform(IPlayGamesClient client) { this.client = client; }

        public static void Activate()
        {
            UnityEngine.Social.Active = new PlayGamesPlatform(
                PlayGamesClientFactory.GetPlatformPlayGamesClient(PlayGamesClientConfiguration.DefaultConfiguration));
        }

        public ILocalUser localUser => this;
        public void Authenticate(Action<bool> callback) { client.Authenticate(callback); }

        // As the plugin does, 100% unlocks; incremental progress is not stood in for.
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (progress >= 100)
                client.UnlockAchievement(achievementID, callback);
            else
                callback?.Invoke(false);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public interface IPlayGamesClient
    {
        void Authenticate(Action<bool> callback);
        void UnlockAchievement(string achievementId, Action<bool> callback);
    }

    public class PlayGamesClientConfiguration
    {
        internal static readonly PlayGamesClientConfiguration DefaultConfiguration = new PlayGamesClientConfiguration();
    }

    // The editor's client: nobody signs in and every report fails.
    public class DummyClient : IPlayGamesClient
    {
        public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
        public void UnlockAchievement(string achievementId, Action<bool> callback) { callback?.Invoke(false); }
    }
}

namespace GooglePlayGames.Native
{
    public class NativeClient : IPlayGamesClient
    {
        readonly Android.AndroidClient device;

        /// <summary>
        /// The configuration argument is ignored in this stub.
        /// </summary>
        public NativeClient(PlayGamesClientConfiguration config, Android.AndroidClient clientImpl) { device = clientImpl; }
        public void Authenticate(Action<bool> callback)
        {
            // Sign-in always succeeds at once in this stub, with no account or network step, while
            // the real Play Games sign-in can fail, for example when the player cancels.
            bool ok = device.SignIn();
            callback?.Invoke(ok);
        }

        public void UnlockAchievement(string achievementId, Action<bool> callback)
        {
            // Every unlock succeeds here without reaching Play Games services, so a failed unlock
            // never reaches the callback.
            bool ok = device.Unlock(achievementId);
            callback?.Invoke(ok);
        }
    }
}

namespace GooglePlayGames.Android
{
    // The device's Play Games services.
    public class AndroidClient
    {
        public static readonly List<string> UnlockedAchievements = new List<string>();  // host side

        internal bool SignIn()
        {
            OurUtils.Logger.d("Signed in.");
            return true;
        }

        internal bool Unlock(string achievementId)
        {
            OurUtils.Logger.d("Unlocked achievement " + achievementId);
            UnlockedAchievements.Add(achievementId);
            return true;
        }

        public static void Reset() { UnlockedAchievements.Clear(); }
    }
}

namespace GooglePlayGames.OurUtils
{
    public static class Logger
    {
        public static void d(string msg)
        {
            if (PlayGamesPlatform.DebugLogEnabled)
                UnityEngine.Debug.Log("[Play Games] " + msg);
        }
    }
}
