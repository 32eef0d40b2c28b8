// Stand-in for the Android system (Android.App): activities, their attribute and alert dialogs,
// run by the launcher in Launcher.cs instead of a device.
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// Imitates Android activities, their attribute and alert dialogs, with the launcher creating,
    /// showing and finishing them in place of a device.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Activity : Context
    {
        public Intent Intent { get; set; }
        public Window Window { get; } = new Window();
        public View ContentView { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        public virtual void OnBackPressed() => Finish();
        public void Finish() => Launcher.Finish(this);

        /// <summary>
        /// Always passes a null bundle, unlike Android, which hands back the saved state when it
        /// recreates an activity.
        /// </summary>
        internal void Create() => OnCreate(null);
        internal void Resume() => OnResume();

        public void SetContentView(View view) => ContentView = view;

        // Builds Resources/layout/<name>.axml beside the program, each element as the view of
        // that name, with the ids of Resource.Id.
        public void SetContentView(int layoutResID)
        {
            string resource = GetType().Assembly.GetCustomAttribute<ResourceDesignerAttribute>().FullName;
            Type layouts = GetType().Assembly.GetType(resource + "+Layout");
            Type ids = GetType().Assembly.GetType(resource + "+Id");
            string name = layouts.GetFields().First(f => (int)f.GetValue(null) == layoutResID).Name;
            XElement root = XDocument.Load(Launcher.BesideProgram("Resources/layout/" + name + ".axml")).Root;
            ContentView = Inflate(root, ids);
        }

        private View Inflate(XElement element, Type ids)
        {
            Type type = new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }
                .Select(ns => typeof(View).Assembly.GetType(ns + element.Name.LocalName)).First(t => t != null);
            View view = (View)Activator.CreateInstance(type, this);
            string id = (string)element.Attribute(XName.Get("id", "http://schemas.android.com/apk/res/android"));
            if (id != null)
            {
                view.Id = (int)ids.GetField(id.Substring(id.IndexOf('/') + 1)).GetValue(null);
            }
            foreach (XElement child in element.Elements())
            {
                ((ViewGroup)view).AddView(Inflate(child, ids));
            }
            return view;
        }

        public T FindViewById<T>(int id) where T : View
            => ContentView?.Tree().OfType<T>().FirstOrDefault(v => v.Id == id);
    }

    public class AlertDialog
    {
        public string Title { get; private set; }
        public string Message { get; private set; }
        public string PositiveText { get; private set; }
        public string NegativeText { get; private set; }
        private EventHandler positive;
        private EventHandler negative;

        // Runs the chosen button's handler after taking the dialog down, so that a dialog shown
        // from the handler replaces it.
        internal void Press(bool yes)
        {
            Launcher.Dialog = null;
            (yes ? positive : negative)?.Invoke(this, EventArgs.Empty);
        }

        public class Builder
        {
            private readonly AlertDialog dialog = new AlertDialog();

            public Builder(Context context) { }

            /// <summary>
            /// These setters return nothing, unlike the Xamarin builder, whose setters return the
            /// builder for chaining.
            /// </summary>
            public void SetTitle(string title) => dialog.Title = title;
            public void SetMessage(string message) => dialog.Message = message;

            public void SetPositiveButton(string text, EventHandler handler)
            {
                dialog.PositiveText = text;
                dialog.positive = handler;
            }

            public void SetNegativeButton(string text, EventHandler handler)
            {
                dialog.NegativeText = text;
                dialog.negative = handler;
            }

            public AlertDialog Show() => Launcher.Dialog = dialog;
        }
    }
}
