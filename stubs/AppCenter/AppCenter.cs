// Stand-in for the App Center SDK (Microsoft.AppCenter with its Analytics and Crashes services),
// which NuGet does not serve here: it records and prints what the app gives it and sends nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static string AppSecret { get; private set; }
        public static Type[] Services { get; private set; }

        public static void Start(string appSecret, params Type[] services)
        {
            AppSecret = appSecret;
            Services = services;
            Console.WriteLine("App Center started with " + string.Join(", ", services.Select(s => s.Name)));
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        public static readonly List<string> Events = new List<string>();

        public static void TrackEvent(string name)
        {
            Events.Add(name);
            Console.WriteLine("App Center event: " + name);
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes { }
}
