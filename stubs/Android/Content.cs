// Stand-in for the Android system (Android.Content and its PM and Res parts): contexts, intents,
// the package manager reading the manifest, and the display's resources.
using System;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Util;

namespace Android.Content
{
    public class Context
    {
        private static readonly Context application = new Context();

        public Context ApplicationContext => application;
        public PackageManager PackageManager { get; } = new PackageManager();
        public string PackageName => PackageManager.Manifest.Attribute("package").Value;

        // The screen is 1080 by 2340; an activity held in landscape sees it the other way round.
        public Resources Resources
            => GetType().GetCustomAttribute<ActivityAttribute>()?.ScreenOrientation == ScreenOrientation.Landscape
                ? new Resources(2340, 1080) : new Resources(1080, 2340);

        /// <summary>
        /// Goes to Launcher, which only records an intent with no activity class, unlike Android,
        /// which opens a matching app or throws ActivityNotFoundException.
        /// </summary>
        public virtual void StartActivity(Intent intent) => Launcher.StartActivity(intent);
    }

    [Flags]
    public enum ActivityFlags
    {
        ReorderToFront = 0x20000,
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";

        public string Action { get; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public System.Type Component { get; }
        public ActivityFlags Flags { get; private set; }
        public Bundle Extras { get; private set; }

        public Intent(string action) => Action = action;
        public Intent(string action, Android.Net.Uri uri) : this(action) => Data = uri;
        /// <summary>
        /// The context is ignored, unlike Android, which takes its package for the component.
        /// </summary>
        public Intent(Context packageContext, System.Type type) => Component = type;

        public void PutExtra(string name, string value) => Put(name, value);
        public void PutExtra(string name, string[] value) => Put(name, value);

        private void Put(string name, object value)
        {
            Extras = Extras ?? new Bundle();
            Extras.Put(name, value);
        }

        public void SetType(string type) => Type = type;
        public void SetData(Android.Net.Uri data) => Data = data;
        public void AddFlags(ActivityFlags flags) => Flags |= flags;
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode
    {
        SingleTask = 2,
    }

    public enum ScreenOrientation
    {
        Landscape = 0,
        Portrait = 1,
    }

    public class PackageInfo
    {
        public int VersionCode { get; set; }
    }

    public class PackageManager
    {
        private static XElement manifest;

        // Properties/AndroidManifest.xml beside the program.
        internal static XElement Manifest
            => manifest = manifest ?? XDocument.Load(Launcher.BesideProgram("Properties/AndroidManifest.xml")).Root;

        /// <summary>
        /// Both arguments are ignored, unlike Android, which looks up the named package.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            return new PackageInfo
            {
                VersionCode = (int)Manifest.Attribute(XName.Get("versionCode", "http://schemas.android.com/apk/res/android")),
            };
        }
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public DisplayMetrics DisplayMetrics { get; }

        public Resources(int width, int height)
            => DisplayMetrics = new DisplayMetrics { WidthPixels = width, HeightPixels = height };
    }
}
