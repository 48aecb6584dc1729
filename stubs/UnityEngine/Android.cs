// Stand-in for Unity's Android bridge (AndroidJavaClass/Object) as a plain device: the package answers its name and
// SHA-1, the current activity takes calls and answers none (no native side, no store: nothing is ever paid).
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string methodName, params object[] args) { }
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
}

namespace AOT
{
    // Stand-in for Mono's AOT marker of methods that native code calls back.
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute { public MonoPInvokeCallbackAttribute(Type type) { } }
}
