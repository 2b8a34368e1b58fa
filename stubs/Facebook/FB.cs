// Stand-in for the Facebook SDK: sign-in and graph queries for one local user read from
// profile.json, and dialogs that only print what they would send. Every answer comes on a later
// frame, delivered from the engine loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public sealed class AccessToken
    {
        internal AccessToken(string userId, IEnumerable<string> permissions)
        {
            UserId = userId;
            Permissions = permissions;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }
        public string UserId { get; }
        public IEnumerable<string> Permissions { get; }
    }

    public static class Utilities
    {
        /// <summary>True when the key is there and its value is a T.</summary>
        public static bool TryGetValue<T>(IDictionary<string, object> dictionary, string key, out T value)
        {
            if (dictionary != null && dictionary.TryGetValue(key, out object found) && found is T typed)
            {
                value = typed;
                return true;
            }
            value = default(T);
            return false;
        }
    }

    public static class FB
    {
        // Answers asked for this frame, and those asked before it that go out this frame.
        static readonly List<Action> pending = new List<Action>();
        static readonly List<Action> due = new List<Action>();
        static bool initCalled;

        static FB()
        {
            EngineHost.FrameUpdate += Deliver;
            EngineHost.Resetting += Reset;
        }

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        /// <summary>No dialog ever covers the game here, so onHideUnity is never called.</summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            initCalled = true;
            Later(() =>
            {
                IsInitialized = true;
                if (onInitComplete != null) onInitComplete();
            });
        }

        public static void ActivateApp()
        {
            RequireInit();
            // This only logs, where the real SDK records an app activation event.
            Debug.Log("[Facebook] app activated");
        }

        /// <summary>Signs in the profile's user with the asked permissions.</summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null,
            FacebookDelegate<ILoginResult> callback = null)
        {
            RequireInit();
            // Every asked permission is granted at once, with no dialog, for the user read from
            // profile.json; the real SDK shows a login dialog in which the user can decline
            // permissions or cancel.
            var granted = permissions == null ? new List<string>() : new List<string>(permissions);
            Dictionary<string, object> profile = ReadProfile();
            string raw;
            if (profile != null && Utilities.TryGetValue(profile, "id", out string id))
            {
                AccessToken token = new AccessToken(id, granted);
                raw = Serialize(new Dictionary<string, object>
                {
                    { "user_id", id },
                    { "granted_permissions", string.Join(",", granted) },
                });
                Later(() =>
                {
                    AccessToken.CurrentAccessToken = token;
                    if (callback != null) callback(new Result(raw));
                });
            }
            else
            {
                raw = Error("no user profile to sign in");
                Later(() => { if (callback != null) callback(new Result(raw)); });
            }
        }

        public static void LogOut()
        {
            RequireInit();
            AccessToken.CurrentAccessToken = null;
        }

        /// <summary>Answers GET /me?fields=..., /me/picture and /me/friends for the signed-in user.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null)
        {
            RequireInit();
            Result result = Answer(query ?? "", method);
            Later(() => { if (callback != null) callback(result); });
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "",
            Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            RequireInit();
            Debug.Log("[Facebook] would share link " + contentURL + " titled \"" + contentTitle + "\" (\""
                + contentDescription + "\", picture " + photoURL + ")");
            // Nothing is posted, so the answer is a cancelled share.
            string raw = Serialize(new Dictionary<string, object> { { "cancelled", true } });
            Later(() => { if (callback != null) callback(new Result(raw)); });
        }

        public static void AppRequest(string message, string title = "")
        {
            RequireInit();
            Debug.Log("[Facebook] would send app request \"" + title + "\": " + message);
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl)
            {
                RequireInit();
                Debug.Log("[Facebook] would send app invite for " + appLinkUrl);
            }
        }

        static Result Answer(string query, HttpMethod method)
        {
            if (!IsLoggedIn) return new Result(Error("an active access token is needed to query the current user"));
            if (method != HttpMethod.GET) return new Result(Error("only GET queries are answered here"));
            Dictionary<string, object> profile = ReadProfile();
            if (profile == null) return new Result(Error("no user profile"));

            int mark = query.IndexOf('?');
            string path = (mark < 0 ? query : query.Substring(0, mark)).Trim('/');
            string parameters = mark < 0 ? "" : query.Substring(mark + 1);

            if (path == "me")
            {
                var fields = new Dictionary<string, object>();
                fields["id"] = profile["id"];
                foreach (string field in Parameter(parameters, "fields").Split(','))
                    if (field != "friends" && profile.TryGetValue(field, out object value))
                        fields[field] = value;
                return new Result(Serialize(fields));
            }
            // The picture is always a new blank 100 by 100 texture with empty raw text, where the
            // real Graph API gives back the user's profile image.
            if (path == "me/picture")
                return new Result("", new Texture2D(100, 100));
            if (path == "me/friends")
            {
                var data = new List<object>();
                if (Utilities.TryGetValue(profile, "friends", out List<object> friends))
                    foreach (object name in friends)
                        data.Add(new Dictionary<string, object> { { "name", name } });
                return new Result(Serialize(new Dictionary<string, object> { { "data", data } }));
            }
            return new Result(Error("unknown path " + path));
        }

        static string Parameter(string parameters, string name)
        {
            foreach (string pair in parameters.Split('&'))
                if (pair.StartsWith(name + "=", StringComparison.Ordinal))
                    return Uri.UnescapeDataString(pair.Substring(name.Length + 1));
            return "";
        }

        static Dictionary<string, object> ReadProfile()
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Facebook", "profile.json");
            try
            {
                var profile = Json.Deserialize(File.ReadAllText(file)) as Dictionary<string, object>;
                if (profile == null) Debug.LogError("[Facebook] " + file + " is not a JSON object");
                return profile;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Debug.LogError("[Facebook] cannot read " + file + ": " + e.Message);
                return null;
            }
        }

        static string Error(string message)
        {
            Debug.Log("[Facebook] error: " + message);
            return Serialize(new Dictionary<string, object>
            {
                { "error", new Dictionary<string, object> { { "message", message } } },
            });
        }

        static string Serialize(Dictionary<string, object> value)
        {
            return JsonSerializer.Serialize(value);
        }

        static void RequireInit()
        {
            if (!initCalled) throw new InvalidOperationException("FB.Init() has not been called");
        }

        static void Later(Action answer)
        {
            pending.Add(answer);
        }

        /// <summary>Each frame hands out what was asked before this frame, so no answer comes in the frame it was asked.</summary>
        static void Deliver()
        {
            Action[] now = due.ToArray();
            due.Clear();
            due.AddRange(pending);
            pending.Clear();
            foreach (Action answer in now)
            {
                try { answer(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        static void Reset()
        {
            pending.Clear();
            due.Clear();
            initCalled = false;
            IsInitialized = false;
            AccessToken.CurrentAccessToken = null;
        }
    }
}
