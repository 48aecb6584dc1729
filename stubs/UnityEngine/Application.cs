// Stand-in for Unity's Application, Time, Debug, PlayerPrefs, Screen, SystemInfo and Input on a console host:
// paths under a data folder that the host sets, an Android platform, logs to the console, prefs in a file.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        static string s_Data = Path.Combine(Path.GetTempPath(), "games-data"), s_Package;
        // The host (Player, test) names the data folder: persistentDataPath is that folder; dataPath names the
        // Android package, a zip holding assets/data.zip (by default the game.apk that the build puts beside the code).
        public static void SetDataFolder(string folder, string package = null)
        {
            s_Data = Path.GetFullPath(folder); s_Package = package;
            Directory.CreateDirectory(s_Data);
            PlayerPrefs.data = null;
        }
        public static string persistentDataPath { get { return s_Data; } }
        public static string dataPath { get { return s_Package ?? Path.Combine(AppContext.BaseDirectory, "game.apk"); } }
        public static string streamingAssetsPath { get { return "jar:file://" + dataPath + "!/assets"; } }
        /// <summary>
        /// Always Android, whatever machine runs the code, unlike Unity, which reports the platform
        /// the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isPlaying { get { return true; } }
        public static NetworkReachability internetReachability
        {
            // Only two answers here: any network interface that is up gives local-network reach,
            // else none, unlike Unity, which can also report ReachableViaCarrierDataNetwork.
            get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }
        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage l;
                string n = CultureInfo.CurrentUICulture.EnglishName.Replace(" ", "").Replace("(", "").Replace(")", "");
                return Enum.TryParse(n, out l) || Enum.TryParse(n.Split(' ')[0], out l) || Enum.TryParse(CultureInfo.CurrentUICulture.Parent.EnglishName, out l) ? l : SystemLanguage.Unknown;
            }
        }
        /// <summary>
        /// Only logs the address, unlike Unity, which hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        // Scenes are not written: loading one destroys every root object that is not DontDestroyOnLoad.
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            FrameLoop.loads.Add(op);
            return op;
        }
    }

    public static class Time
    {
        /// <summary>
        /// The stopwatch starts when this class's statics are set up, not when the process starts,
        /// so realtimeSinceStartup runs behind Unity's.
        /// </summary>
        static readonly Stopwatch clock = Stopwatch.StartNew();
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 0.02f;
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
        internal static void Reset() { time = 0; frameCount = 0; deltaTime = 0.02f; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Log("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Log("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Log("Exception: " + exception); }
    }

    // Kept in playerprefs.json under persistentDataPath, written on every change.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, JsonElement> data;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
        static Dictionary<string, JsonElement> Data
        {
            get
            {
                if (data == null)
                    data = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
                return data;
            }
        }
        static void Set(string key, object value) { Data[key] = JsonSerializer.SerializeToElement(value); Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            JsonElement e; int v;
            return Data.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out v) ? v : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            JsonElement e;
            return Data.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub, unlike Unity, which gives the current screen size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        // A stable id for this machine and user, as a device gives one.
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant(); }
        }
        /// <summary>
        /// The host's own OS text inside an Android label, not the device's Android version string
        /// that Unity gives.
        /// </summary>
        public static string operatingSystem { get { return "Android OS (" + RuntimeInformation.OSDescription + ")"; } }
    }

    // A console host has no touch screen or keys: nothing is ever pressed.
    public static class Input
    {
        public static bool anyKey { get { return false; } }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
    }
}
