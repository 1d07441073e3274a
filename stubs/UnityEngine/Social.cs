// Stand-in for Unity's social API (UnityEngine.Social, UnityEngine.SocialPlatforms): the calls go
// to Social.Active, which is Unity's local platform until another platform is activated.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
    }

    /// <summary>Unity's local platform: signs in at once and keeps each reported achievement.</summary>
    public class Local : ISocialPlatform, ILocalUser
    {
        readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        public ILocalUser localUser => this;

        public void Authenticate(Action<bool> callback)
        {
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            callback(true);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;

        public static ISocialPlatform Active
        {
            get => active ?? (active = new Local());
            set => active = value;
        }

        public static ILocalUser localUser => Active.localUser;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }
    }
}
