// Stands in for the Facebook SDK for Unity (Facebook.Unity): an in-process sign-in stand-in whose
// login always succeeds as user 1000000001 and which keeps what is shared, posted and invited.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public enum HttpMethod { POST }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }
    public interface ILoginResult : IResult { }
    public interface IShareResult : IResult { }
    public interface IGraphResult : IResult { }
    public interface IAppInviteResult : IResult { }

    class Result : ILoginResult, IShareResult, IGraphResult, IAppInviteResult
    {
        internal Result(string raw) { RawResult = raw; }
        public string Error => null;
        public bool Cancelled => false;
        public string RawResult { get; }
    }

    public class AccessToken
    {
        internal AccessToken(string tokenString, string userId)
        {
            TokenString = tokenString;
            UserId = userId;
        }
        public static AccessToken CurrentAccessToken { get; set; }
        public string TokenString { get; }
        internal string UserId { get; }
    }

    public static class FB
    {
        public const string UserId = "1000000001";
        static readonly Result Ok = new Result("{\"success\":true}");
        // Records for the host: what was shared, sent to the Graph API and invited.
        public static readonly List<(Uri ContentURL, string Title, string Description, Uri PhotoURL)> Shares = new();
        public static readonly List<(string Query, HttpMethod Method, WWWForm Form)> ApiCalls = new();

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        /// <summary>
        /// Init here needs no app id and calls back before returning, whereas the SDK initializes
        /// asynchronously.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// Does nothing here, whereas the SDK's ActivateApp logs an app activation event.
        /// </summary>
        public static void ActivateApp() { }

        /// <summary>
        /// Always succeeds at once with no login dialog, unlike the SDK, where the player can
        /// cancel or the login can fail. Result likewise never reports an error or a cancel.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            AccessToken.CurrentAccessToken = new AccessToken("token-" + UserId, UserId);
            callback?.Invoke(new Result("{\"user_id\":\"" + UserId + "\",\"access_token\":\"token-" + UserId + "\"}"));
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Shares.Add((contentURL, contentTitle, contentDescription, photoURL));
            callback?.Invoke(Ok);
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, WWWForm formData = null)
        {
            ApiCalls.Add((query, method, formData));
            callback?.Invoke(Ok);
        }

        // Host side: forget the sign-in and the records.
        public static void Reset()
        {
            IsInitialized = false;
            AccessToken.CurrentAccessToken = null;
            Shares.Clear();
            ApiCalls.Clear();
            Mobile.Invites.Clear();
        }

        public static class Mobile
        {
            public static readonly List<(Uri AppLinkUrl, Uri PreviewImageUrl)> Invites = new();

            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
            {
                Invites.Add((appLinkUrl, previewImageUrl));
                callback?.Invoke(Ok);
            }
        }
    }
}
