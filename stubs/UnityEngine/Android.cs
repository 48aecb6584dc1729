// Stand-in for Unity's Android bridge (AndroidJavaClass/Object) and the game's native Android side, as a plain device:
// the package answers its name and SHA-1; the current activity notes each call (AndroidDevice.calls) and answers
// unityCall(cmd, cmdid, data) on a later frame, as UnitySendMessage("_EXTERN_AGENT", "androidCallBack",
// {"cmdid":..,"data":..}), for the commands that expect an answer (AndroidDevice.Answer, Upload); the store answers unpaid.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string methodName, params object[] args) { AndroidDevice.Call(className, methodName, args); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        const string PackageName = "com.example.games";
        public AndroidJavaClass(string className) : base(className) { }
        public T CallStatic<T>(string methodName, params object[] args)
        {
            object r = null;
            if (methodName == "getPackageName") r = PackageName;
            else if (methodName == "encryptSHA") r = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes((string)args[0]))).ToLowerInvariant();
            return r is T ? (T)r : default(T);
        }
        public T GetStatic<T>(string fieldName)
        {
            object r = typeof(T) == typeof(AndroidJavaObject) && fieldName == "currentActivity" ? new AndroidJavaObject("android.app.Activity") : null;
            return r is T ? (T)r : default(T);
        }
    }

    /// <summary>The game's native side on the device: sign-in, store, locale, photo upload; everything else it only notes.</summary>
    public static class AndroidDevice
    {
        /// <summary>Every call on a Java object: class, method, arguments.</summary>
        public static readonly List<object[]> calls = new List<object[]>();
        /// <summary>Whether the store takes payments; only a test's own call sets it (then pay answers status "0").</summary>
        public static bool storePays;
        static readonly HttpClient http = new HttpClient();

        internal static void Call(string className, string method, object[] args)
        {
            calls.Add(new object[] { className, method, args });
            if (method == "unityCall" && Convert.ToInt32(args[0]) == 5) { Upload(args[1], args[2] as string); return; }
            string answer = method == "unityCall" ? Answer(Convert.ToInt32(args[0]), args[2] as string) : null;
            if (answer == null) return;
            Reply(args[1], answer);
            if (storePays && (Convert.ToInt32(args[0]) == 7 || Convert.ToInt32(args[0]) == 150)) FrameLoop.Post(() => Send("PayNotificationCallBack", answer));
        }

        static void Reply(object cmdid, string answer)
        {
            string reply = JsonSerializer.Serialize(new Dictionary<string, object> { { "cmdid", cmdid }, { "data", answer } });
            FrameLoop.Post(() => Send("androidCallBack", reply));
        }

        /// <summary>
        /// Photo upload (5): the picture the player picks, a small plain PNG, is POSTed as the body to the data's
        /// uploadurl on a worker thread; the answer is the server's status, or "-1" when the upload fails.
        /// </summary>
        static void Upload(object cmdid, string data)
        {
            byte[] picture = Png.Plain(64, 64, 90, 140, 200);
            Task.Run(async () =>
            {
                string status;
                try
                {
                    string url = JsonDocument.Parse(data).RootElement.GetProperty("uploadurl").GetString();
                    HttpResponseMessage r = await http.PostAsync(url, new ByteArrayContent(picture));
                    r.EnsureSuccessStatusCode();
                    status = JsonDocument.Parse(await r.Content.ReadAsStringAsync()).RootElement.GetProperty("status").ToString();
                }
                catch (Exception) { status = "-1"; }
                Reply(cmdid, JsonSerializer.Serialize(new Dictionary<string, string> { { "status", status } }));
            });
        }

        static void Send(string method, string data)
        {
            GameObject agent = GameObject.Find("_EXTERN_AGENT");
            if (agent != null) agent.SendMessage(method, data);
        }

        /// <summary>
        /// The answer to a command, or null for none: sign-in (Facebook 1, QQ 10, Sina 20) an identity made from the
        /// device id; store and pay (6, 7, 8, 150) the payment's status; locale (14) the machine's; app check (17) none
        /// of the apps installed. Logout, HUD, rating, push and analytics answer nothing.
        /// </summary>
        static string Answer(int cmd, string data)
        {
            string id = SystemInfo.deviceUniqueIdentifier;
            Dictionary<string, string> a;
            switch (cmd)
            {
                case 1: case 10: case 20:
                    a = new Dictionary<string, string> { { "token", (cmd == 1 ? "fb" : cmd == 10 ? "qq" : "sina") + "-" + id }, { "status", "1" }, { "openid", id } };
                    break;
                case 6: case 7: case 8: case 150:
                    a = new Dictionary<string, string> { { "status", storePays ? "0" : "1" } };
                    break;
                case 14:
                    CultureInfo c = CultureInfo.CurrentCulture;
                    string name = c.Name == "" ? "en-US" : c.Name, lang = name.Split('-')[0];
                    string region = name.Split('-').Last().ToUpperInvariant();
                    string country;
                    try { country = new RegionInfo(name).EnglishName; } catch (ArgumentException) { country = region; }
                    if (lang == "zh") lang = new[] { "Hant", "TW", "HK", "MO" }.Any(s => name.Contains(s)) ? "zh-Hant" : "zh-Hans";
                    a = new Dictionary<string, string> { { "langareacode", name.Replace('-', '_') }, { "appleLang", lang }, { "country", country } };
                    break;
                case 17:
                    return "{}";
                default:
                    return null;
            }
            return JsonSerializer.Serialize(a);
        }
    }
}

namespace AOT
{
    // Stand-in for Mono's AOT marker of methods that native code calls back.
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute { public MonoPInvokeCallbackAttribute(Type type) { } }
}
