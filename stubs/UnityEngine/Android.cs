// Stand-in for UnityEngine's AndroidJavaClass and AndroidJavaObject, and for the Android device
// behind them: it knows which packages are installed (this app, plus what the host installs),
// starts activities by printing their intent, and answers the app's own agent class. Any call it
// does not know throws, as a missing Java method would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject
    {
        internal readonly string className;
        internal string package, action, uri;
        internal readonly List<string> categories = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            // Here only an Intent made from an action and a Uri object takes arguments, and any
            // other class given arguments throws. Unity passes the arguments to the matching Java
            // constructor of any class.
            if (className == "android.content.Intent" && args.Length == 2)
            {
                action = (string)args[0];
                uri = ((AndroidJavaObject)args[1]).uri;
            }
            else if (args.Length > 0)
                throw new AndroidJavaException("no constructor of " + className);
        }

        public void Call(string methodName, params object[] args) => AndroidDevice.Call(this, methodName, args);
        public T Call<T>(string methodName, params object[] args) => (T)AndroidDevice.Call(this, methodName, args);
        /// <summary>
        /// CallStatic goes through the same dispatch as Call here, while Unity calls a static Java
        /// method on the class.
        /// </summary>
        public void CallStatic(string methodName, params object[] args) => AndroidDevice.Call(this, methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => (T)AndroidDevice.Call(this, methodName, args);
        public T GetStatic<T>(string fieldName) => (T)AndroidDevice.GetStatic(className, fieldName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class AndroidDevice
    {
        /// <summary>The app's own Java agent class, which answers the privacy notice calls.</summary>
        public static string agentClass;
        static readonly HashSet<string> installed = new HashSet<string>();
        static bool readmeRead;

        internal static void Reset(string ownPackage)
        {
            installed.Clear();
            installed.Add(ownPackage);
            readmeRead = false;
        }

        public static void Install(string package) => installed.Add(package);

        internal static object GetStatic(string className, string fieldName) => (className, fieldName) switch
        {
            ("com.unity3d.player.UnityPlayer", "currentActivity") => new AndroidJavaObject("android.app.Activity"),
            ("android/app/ApplicationPackageManager", "GET_ACTIVITIES") => 1,
            ("android.content.Intent", "ACTION_VIEW") => "android.intent.action.VIEW",
            ("android.content.Intent", "CATEGORY_BROWSABLE") => "android.intent.category.BROWSABLE",
            _ => throw new AndroidJavaException($"no field {fieldName} in {className}"),
        };

        internal static object Call(AndroidJavaObject target, string method, object[] args)
        {
            switch (target.className, method)
            {
                case var (c, _) when c == agentClass && method == "jniOpenPrivaPolicy":
                    Engine.Print("android privacy policy opened");
                    readmeRead = true;
                    return null;
                case var (c, _) when c == agentClass && method == "jni_GetReadmeTag":
                    return readmeRead ? 1 : 0;
                case ("android.app.Activity", "getPackageManager"):
                    return new AndroidJavaObject("android.content.pm.PackageManager");
                case ("android.content.pm.PackageManager", "getPackageInfo"):
                    if (!installed.Contains((string)args[0]))
                        throw new AndroidJavaException("NameNotFoundException: " + args[0]);
                    return new AndroidJavaObject("android.content.pm.PackageInfo");
                case ("android.content.pm.PackageManager", "getLaunchIntentForPackage"):
                    return installed.Contains((string)args[0]) ? new AndroidJavaObject("android.content.Intent") { package = (string)args[0] } : null;
                case ("android.app.Activity", "startActivity"):
                    var intent = (AndroidJavaObject)args[0];
                    Engine.Print("android startActivity " + (intent.package ?? $"{intent.action} {intent.uri} {string.Join(" ", intent.categories)}".TrimEnd()));
                    return null;
                case ("android.net.Uri", "parse"):
                    return new AndroidJavaObject("android.net.Uri") { uri = (string)args[0] };
                case ("android.content.Intent", "addCategory"):
                    target.categories.Add((string)args[0]);
                    return target;
                default:
                    throw new AndroidJavaException($"no method {method} in {target.className}");
            }
        }
    }
}
