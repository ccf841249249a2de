// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass: calls into the Android shell (see AndroidShell) and the share-intent classes.
using System.IO;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        const string PlayerClass = "com.unity3d.player.UnityPlayer";
        const string ActivityClass = "com.unity3d.player.UnityPlayerActivity";
        const string IntentClass = "android.content.Intent";
        const string UriClass = "android.net.Uri";
        const string FileClass = "java.io.File";

        readonly string className;
        readonly object[] args;

        // A new instance of the Java class, made with the constructor that takes these arguments.
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args ?? new object[0];
        }

        /// <summary>
        /// Only the activity object answers, through AndroidShell; a Call on any other class is
        /// only recorded, unlike Unity, which runs the Java method.
        /// </summary>
        public void Call(string methodName, params object[] args)
        {
            AndroidShell.Record(className, methodName, args);
            if (className == ActivityClass) AndroidShell.Answer(methodName, args ?? new object[0]);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            AndroidShell.Record(className, methodName, args);
            if (className == IntentClass && typeof(T) == typeof(AndroidJavaObject)) return (T)(object)this; // the Intent setters return the intent
            if (className == FileClass && methodName == "exists" && typeof(T) == typeof(bool)) return (T)(object)File.Exists(Path());
            return default(T);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            AndroidShell.Record(className, methodName, args);
            if (className == UriClass && methodName == "fromFile" && args.Length == 1 && args[0] is AndroidJavaObject file)
                return (T)(object)new AndroidJavaObject(UriClass, "file://" + file.Path());
            return default(T);
        }

        /// <summary>
        /// Only UnityPlayer.currentActivity and the five Intent constants have values here; any
        /// other field gives default(T) instead of the Java field's value.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            object value = null;
            if (className == PlayerClass && fieldName == "currentActivity") value = new AndroidJavaObject(ActivityClass);
            else if (className == IntentClass)
                switch (fieldName)
                {
                    case "ACTION_SEND": value = "android.intent.action.SEND"; break;
                    case "EXTRA_SUBJECT": value = "android.intent.extra.SUBJECT"; break;
                    case "EXTRA_TITLE": value = "android.intent.extra.TITLE"; break;
                    case "EXTRA_TEXT": value = "android.intent.extra.TEXT"; break;
                    case "EXTRA_STREAM": value = "android.intent.extra.STREAM"; break;
                }
            return value is T t ? t : default(T);
        }

        string Path() { return args.Length > 0 ? args[0] as string : null; }

        public override string ToString() { return className + "(" + string.Join(", ", args) + ")"; }
    }

    // The Java class itself: its static fields and methods.
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
