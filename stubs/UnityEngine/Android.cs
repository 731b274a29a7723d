// Stand-in for the Android device that the engine reaches through JNI, which is not here: objects
// record what is set on them, the activity prints the intents that it starts, and the package
// manager knows the packages that the host lists in EngineHost.installedPackages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;
        internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Run(methodName, args);
        }

        public void Call(string methodName, params object[] args)
        {
            Run(methodName, args);
        }

        /// <summary>Setters (setAction, setType) and putExtra record their values on the object.</summary>
        object Run(string methodName, object[] args)
        {
            switch (methodName)
            {
                case "startActivity":
                    Console.WriteLine("startActivity " + args[0]);
                    return null;
                case "getPackageManager":
                    return new AndroidJavaObject("android.content.pm.PackageManager");
                case "getLaunchIntentForPackage":
                    return EngineHost.installedPackages.Contains((string)args[0]) ? new AndroidJavaObject("android.content.Intent") : null;
                case "putExtra":
                    fields[(string)args[0]] = args[1];
                    return this;
                default:
                    fields[methodName.Replace("set", "")] = args[0];
                    return this;
            }
        }

        public override string ToString()
        {
            return className + "{" + string.Join(", ", fields.Select(f => f.Key + "=" + f.Value)) + "}";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        /// <summary>A static factory such as Uri.parse: an object of this class holding its argument.</summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            AndroidJavaObject made = new AndroidJavaObject(className);
            made.fields[methodName] = args[0];
            return (T)(object)made;
        }

        /// <summary>UnityPlayer's currentActivity, or an Intent constant such as ACTION_SEND.</summary>
        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity")
                return (T)(object)new AndroidJavaObject("android.app.Activity");
            return (T)(object)("android.intent." + (fieldName.StartsWith("ACTION_") ? "action." : "extra.") + fieldName.Substring(fieldName.IndexOf('_') + 1));
        }
    }
}
