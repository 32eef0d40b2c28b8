// Stand-in for the Android home screen and touch screen: starts the app's launcher activity,
// keeps the activities and the shown dialog, hands intents with no activity class on to "another
// app" (recorded and printed, never fetched), prints the screen and takes typed taps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Webkit;
using Android.Widget;

namespace Android
{
    public static class Launcher
    {
        public static readonly List<Activity> Activities = new List<Activity>();
        public static readonly List<Intent> HandedOn = new List<Intent>();
        public static AlertDialog Dialog;

        public static Activity Top => Activities.LastOrDefault();

        public static void Main()
        {
            Console.OutputEncoding = new System.Text.UTF8Encoding(false);
            Launch();
            Console.Write(Screen());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Command(line.Trim());
                Console.Write(Screen());
            }
        }

        internal static string BesideProgram(string path)
            => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);

        // Starts the activity marked MainLauncher = true on an empty screen.
        public static void Launch()
        {
            Activities.Clear();
            HandedOn.Clear();
            Dialog = null;
            StartActivity(new Intent(null, typeof(Launcher).Assembly.GetTypes()
                .First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)));
        }

        internal static void StartActivity(Intent intent)
        {
            if (intent.Component == null)
            {
                HandedOn.Add(intent);
                Console.WriteLine("handed on to another app: " + Describe(intent));
                return;
            }
            Activity activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            Activities.Add(activity);
            // Only OnCreate runs; Android also calls OnStart and OnResume after it.
            activity.Create();
        }

        internal static void Finish(Activity activity)
        {
            // Only an activity that was on top resumes the one below, as removing a lower one
            // changes nothing shown.
            bool wasTop = activity == Top;
            Activities.Remove(activity);
            if (wasTop && Top != null)
            {
                Top.Resume();
            }
        }

        private static string Describe(Intent intent)
        {
            string text = intent.Action;
            text += intent.Data == null ? "" : " data=" + intent.Data;
            text += intent.Type == null ? "" : " type=" + intent.Type;
            foreach (string key in intent.Extras?.KeySet() ?? new string[0])
            {
                object value = intent.Extras.Get(key);
                text += " " + key + "=" + (value is string[] list ? string.Join(",", list) : value);
            }
            return text;
        }

        // The top activity's enabled buttons, in screen order.
        public static List<Button> Buttons()
            => Top?.ContentView?.Tree().OfType<Button>().Where(b => b.Enabled).ToList() ?? new List<Button>();

        public static WebView ShownWebView() => Top?.ContentView?.Tree().OfType<WebView>().FirstOrDefault();

        // A number taps that button; yes and no press the dialog's buttons; back presses back;
        // link URL taps a link in the shown WebView, which loads it only when its client lets it.
        public static void Command(string command)
        {
            string[] words = command.Split(new[] { ' ' }, 2);
            List<Button> buttons = Buttons();
            WebView view = ShownWebView();
            if (int.TryParse(command, out int number) && number >= 1 && number <= buttons.Count)
            {
                buttons[number - 1].PerformClick();
            }
            else if ((command == "yes" || command == "no") && Dialog != null)
            {
                Dialog.Press(command == "yes");
            }
            else if (command == "back" && Top != null)
            {
                Top.OnBackPressed();
            }
            else if (words[0] == "link" && words.Length == 2 && view != null)
            {
                // Only the request overload is asked; see the WebViewClient note on how it differs
                // from Android.
                if (!view.Client.ShouldOverrideUrlLoading(view, new Request(Android.Net.Uri.Parse(words[1]))))
                {
                    view.LoadUrl(words[1]);
                }
            }
            else
            {
                Console.WriteLine("not understood: " + command);
            }
        }

        public static string Screen()
        {
            var screen = new StringWriter();
            screen.WriteLine("== " + (Top?.GetType().Name ?? "home screen") + " ==");
            WebView view = ShownWebView();
            if (view != null)
            {
                screen.WriteLine("WebView: " + view.Url);
            }
            List<Button> buttons = Buttons();
            for (int i = 0; i < buttons.Count; i++)
            {
                screen.WriteLine("[" + (i + 1) + "] " + buttons[i].Text);
            }
            if (Dialog != null)
            {
                screen.WriteLine("-- dialog: " + Dialog.Title + " --");
                screen.WriteLine(Dialog.Message);
                screen.WriteLine((Dialog.PositiveText == null ? "" : "yes: " + Dialog.PositiveText + "   ")
                    + (Dialog.NegativeText == null ? "" : "no: " + Dialog.NegativeText));
            }
            return screen.ToString();
        }

        private class Request : IWebResourceRequest
        {
            public Request(Android.Net.Uri url) => Url = url;

            public Android.Net.Uri Url { get; }
        }
    }
}
