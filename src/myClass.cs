namespace content
{
    // This app's settings and content: its characters and their episodes.
    public class myClass
    {
        public static string appCenterId = "00000000-0000-0000-0000-000000000000";  // placeholder: the App Center app secret
        public static string appName = "AnimalTales";
        public static string apkLocation = "AnimalTales.apk";  // the APK's file name on the update host
        public static bool youTube_Type_App = false;
        public static int characterCount = 3;
        public static string mediaHost = "https://www.mediahost.example";  // where the YouTube lists, the update list and the APK are fetched

        private static readonly string[] characters = { "Bunny", "Fox", "Owl" };
        private static readonly string[][] episodes =
        {
            new[] { "The Carrot Patch", "Hide and Seek", "Rainy Day" },
            new[] { "The Long Walk", "A New Friend" },
            new[] { "Night Watch", "The Lost Feather", "Counting Stars", "Good Morning" },
        };

        // Run once, after setCurrentApp made the slots.
        public static void setGeneralAppInfo()
        {
            for (int n = 1; n <= characters.Length; n++)
            {
                App.theList[n].folderLocation = "https://www.mediahost.example/videos/" + appName + "/" + characters[n - 1];
            }
        }

        // Run at each start: the characters, their episode counts and the episode names from 1,
        // the characters' episodes one after another.
        public static void getAppInfo()
        {
            int episode = 0;
            for (int n = 1; n <= characterCount; n++)
            {
                App.pageName[n] = characters[n - 1];
                App.pageNameCount[n] = episodes[n - 1].Length;
                App.theList[n].appEpisodeCount = episodes[n - 1].Length;
                foreach (string name in episodes[n - 1])
                {
                    episode++;
                    App.appEpisodesNames[episode] = name;
                }
            }
        }
    }
}
