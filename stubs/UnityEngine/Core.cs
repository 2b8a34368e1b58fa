// Stand-in for the Unity engine: time, log, stored preferences, application, web requests,
// scene loading, events and the coroutine yield instructions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        internal static bool inFixedStep;

        /// <summary>The fixed step inside FixedUpdate, the scaled frame step elsewhere.</summary>
        public static float deltaTime
        {
            get { return inFixedStep ? fixedDeltaTime : unscaledDeltaTime * timeScale; }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    /// <summary>Kept in a JSON file: PLAYERPREFS_PATH, or .playerprefs.json in the user's home.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static bool dirty;

        static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs.json");
                return path;
            }
        }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = JsonSerializer.SerializeToElement(value); dirty = true; }
        public static void SetString(string key, string value) { Values[key] = JsonSerializer.SerializeToElement(value); dirty = true; }

        public static void DeleteAll()
        {
            Values.Clear();
            dirty = true;
            Save();
        }

        public static void Save()
        {
            if (!dirty) return;
            dirty = false;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Nothing in the frame loop reads this. Unity uses it to cap the frame rate, but here
        /// frames always advance by EngineHost.FrameStep.
        /// </summary>
        public static int targetFrameRate = -1;
        /// <summary>
        /// This stub returns a fixed identifier, where Unity returns the application's bundle
        /// identifier from its player settings.
        /// </summary>
        public static string identifier { get { return "com.example.jousting"; } }
        internal static bool reachable = true;

        public static NetworkReachability internetReachability
        {
            // This gives only the local-network value or NotReachable, so the carrier-data value
            // that Unity can report never comes back here.
            get { return reachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        /// <summary>There is no browser here: the address is printed.</summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Unlike Unity's class, this one does not implement IEnumerator, and the player loop reads
    /// keepWaiting directly.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal object waitingOn;
        internal float resumeAt;
        internal bool done;
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    /// <summary>A real HTTP POST of the form through the runtime's client; it fails at once while the
    /// host has the internet off. CONNECT_TO (host:port:host2:port2, as curl's --connect-to) sends the
    /// connections for host:port to host2:port2, the certificate still checked for host.</summary>
    public class WWW : CustomYieldInstruction
    {
        /// <summary>
        /// Requests give up after ten seconds, a limit that Unity's WWW does not set.
        /// </summary>
        static readonly HttpClient client = new HttpClient(Handler()) { Timeout = TimeSpan.FromSeconds(10) };

        static SocketsHttpHandler Handler()
        {
            SocketsHttpHandler handler = new SocketsHttpHandler();
            string[] to = (Environment.GetEnvironmentVariable("CONNECT_TO") ?? "").Split(':');
            if (to.Length != 4) return handler;
            handler.ConnectCallback = async (context, token) =>
            {
                bool routed = context.DnsEndPoint.Host == to[0] && context.DnsEndPoint.Port.ToString() == to[1];
                Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
                await socket.ConnectAsync(routed ? to[2] : context.DnsEndPoint.Host, routed ? int.Parse(to[3]) : context.DnsEndPoint.Port, token).ConfigureAwait(false);
                return new NetworkStream(socket, true);
            };
            return handler;
        }
        readonly Task<string> request;
        string failure;

        public WWW(string url, WWWForm form)
        {
            request = Send(url, form);
            EngineHost.pendingRequests.Add(request);
        }

        async Task<string> Send(string url, WWWForm form)
        {
            if (!Application.reachable)
            {
                failure = "Cannot resolve destination host";
                return "";
            }
            try
            {
                HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
                string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                return body;
            }
            catch (Exception e)
            {
                failure = e.Message;
                return "";
            }
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { return isDone ? request.Result : ""; } }
        public string error { get { return isDone ? failure : null; } }
        public override bool keepWaiting { get { return !isDone; } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal float loadProgress;
        public bool allowSceneActivation = true;
        public float progress { get { return isDone ? 1f : loadProgress; } }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame every object not kept on load goes, then the scene is built.</summary>
        public static void LoadScene(string sceneName) { EngineHost.pendingScene = sceneName; }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            EngineHost.asyncLoads.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
            return op;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}
