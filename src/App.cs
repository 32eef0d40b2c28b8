/*
 * Android launcher activity that shows a scrolling list of video episodes as buttons and opens a
 * player activity for the chosen one. OnCreate starts analytics, fills the shared static tables
 * through setCurrentApp, optionally downloads episode names from the media host, builds the list
 * with main, then checks a remote list for a newer APK. Apps with one character get a flat episode
 * list; others get a character list first, and subCharacter_Tapped shows that character's
 * episodes. Buttons carry their numbers in Tag and MinWidth, which the click handlers read back.
 * loading_Sub_Character records which level is on screen so OnBackPressed can step back.
 */
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Net;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace content
{
    [Activity(Theme = "@style/AppTheme", MainLauncher = true, NoHistory = false, LaunchMode = LaunchMode.SingleTask, ScreenOrientation = ScreenOrientation.Portrait)]
    public partial class App : Activity
    {
        /// <summary>
        /// Order matters here: the views must be found before main fills them, and setCurrentApp
        /// must run before the download and main, because both index into the static lists it
        /// sizes. The download runs before main so fetched names appear in the list; the update
        /// check runs after the list is built.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // AppCenter is started before TrackEvent so the event below goes through the started
            // SDK.
            AppCenter.Start(myClass.appCenterId, typeof(Analytics), typeof(Crashes));
            // app Center start

            Analytics.TrackEvent("SDK: " + Android.OS.Build.VERSION.Sdk);

            loadLanguage();  // gets language

            SetContentView(Resource.Layout.main);

            mainLayout = FindViewById<RelativeLayout>(Resource.Id.buttonLayout);
            mainLayout.SetBackgroundColor(Color.Gray);

            verseSelectorScrollViewer = FindViewById<ScrollView>(Resource.Id.verseSelectorScrollView);
            verseSelectorScrollViewerTable = FindViewById<TableLayout>(Resource.Id.appList);
            // The 20-pixel side padding matches the WidthPixels - 20 - 20 width given to each
            // button row later.
            verseSelectorScrollViewerTable.SetPadding(20, 0, 20, 0);

            setCurrentApp();

            youTube_Video_List_Download();

            main();

            checkIf_APK_Update();  // check here if APK needs update Android only
        }
        /// <summary>
        /// Only for apps flagged as YouTube type: fills theList[1].appEpisodeCount and
        /// appEpisodesNames from a text file with one name per line, so main can list them.
        /// </summary>
        private void youTube_Video_List_Download()
        {
            if (myClass.youTube_Type_App)
            {
                Random random = new Random();
                // Starts as a one-element array so the catch block can write its message into
                // index 0.
                string[] lines = new[] { "" };
                try
                {
                    // The random Random query value makes each request URL differ, so a cache does
                    // not return an older copy of the list. Splitting keeps empty entries, so a
                    // trailing newline yields an empty last element.
                    lines = (new WebClient()).DownloadString(myClass.mediaHost + "/windows/YouTubeVideoList/" + myClass.appName + "/" + myClass.appName + ".txt" + "?Random=" + random.Next(10, 100000).ToString()).Split(new string[] { System.Environment.NewLine }, StringSplitOptions.None);
                    // After the reverse the last line of the file becomes lines[0]; an empty
                    // trailing element from the split would therefore become the first entry.
                    Array.Reverse(lines);  // flip order for oldest to newest
                }
                catch
                {
                    // On any download failure lines still has length 1, so the list shows exactly
                    // one entry holding this message.
                    lines[0] = "Error, Please conect to the internet, restart application.";
                }
                // Names go to indexes 1..count, since slot 0 is left unused; with the 1101 slots
                // set up by setCurrentApp, at most 1100 names fit.
                theList[1].appEpisodeCount = lines.Length;
                for (int i = 0; i < theList[1].appEpisodeCount; i++)
                {
                    appEpisodesNames[i + 1] = lines[i];
                }
            }
        }

        /// <summary>
        /// Reads the update list line by line and, on the first line containing "appName=",
        /// compares that number with this package's VersionCode, showing the update dialog only
        /// when the listed one is larger.
        /// </summary>
        private void checkIf_APK_Update()
        {
            if (!appForHuawei)  // no updates for Huawei
            {
                // check if latest version and update as needed.
                System.IO.StreamReader updateListReader = null;
                try
                {
                    Random random = new Random();
                    // VersionCode is the integer build number of the installed package, compared
                    // below with the number from the list.
                    int currVersion = this.PackageManager.GetPackageInfo(this.PackageName, 0).VersionCode;
                    updateListReader = new System.IO.StreamReader((new WebClient()).OpenRead(myClass.mediaHost + "/android/APK_SingleApps_Updates.txt" + "?Random=" + random.Next(100, 10000).ToString()));
                    string line = updateListReader.ReadLine();
                    while (line != null)
                    {
                        if (line.Contains(myClass.appName + "="))
                        {
                            // Example: appName "Foo" and line "Foo=12" give 12 after the replace;
                            // with an installed VersionCode of 11 the dialog is shown, with 12 or
                            // more nothing happens. A non-numeric value throws and the empty catch
                            // ends the check silently.
                            int downloadVersion = Convert.ToInt32(line.Replace(myClass.appName + "=", ""));
                            if (currVersion < downloadVersion)
                            {
                                startAppUpdate();
                            }
                            // The search stops at the first matching line whether or not an update
                            // was offered.
                            break;
                        }
                        line = updateListReader.ReadLine();
                    }
                }
                catch
                {
                }
                finally
                {
                    // Runs on success, on a caught exception and on the break; the null check
                    // covers a failure before the reader was created.
                    updateListReader?.Close();
                }
            }
        }

        /// <summary>
        /// Two-step prompt: "yes" opens a second dialog with install instructions, and only its
        /// download button opens the APK address in a browser; "no" just closes.
        /// </summary>
        private void startAppUpdate()
        {
            AlertDialog.Builder dialog = new AlertDialog.Builder(this);
            // set title
            dialog.SetTitle(langClass.updateAvail);
            // set message
            dialog.SetMessage(langClass.downloadUpdate);
            // negative Selected
            dialog.SetNegativeButton(langClass.noText, delegate
            {
            });
            // yes Selected
            dialog.SetPositiveButton(langClass.yesText, delegate
            {
                // tell user how to do the install
                AlertDialog.Builder updateInfo = new AlertDialog.Builder(this);
                updateInfo.SetTitle(langClass.instructions);
                updateInfo.SetMessage(langClass.instructionsBody);
                updateInfo.SetNegativeButton(langClass.download, delegate
                {
                    Android.Net.Uri uri = Android.Net.Uri.Parse(myClass.mediaHost + "/Android/SingleApps/" + myClass.apkLocation);
                    Intent browserIntent = new Intent(Intent.ActionView, uri);
                    StartActivity(browserIntent);
                });
                updateInfo.Show();
            });
            dialog.Show();
        }


        protected override void OnResume()
        {
            base.OnResume();
        }

        /// <summary>
        /// Rebuilds the top-level list from scratch: the flat episode list when there is exactly
        /// one character, otherwise the character list.
        /// </summary>
        private void main()
        {
            verseSelectorScrollViewerTable.RemoveAllViews();
            verseSelectorScrollViewer.ScrollTo(0, 0);
            if (myClass.characterCount == 1)
            {
                loading_Sub_Character = false;
                // The index runs two past the episode count: 0 is email, 1 is website, and a =
                // 2..count+1 shows episodes 1..count. Example: count 3 gives five buttons, namely
                // email, website, then episodes 1, 2 and 3 read from appEpisodesNames[1..3].
                for (int a = 0; a <= theList[1].appEpisodeCount + 1; a++)
                {
                    string episodeName = appEpisodesNames[a];
                    if (a == 0 || a == 1)
                    {
                        // Indexes 0 and 1 get placeholder text so they pass the emptiness check;
                        // their real labels are set below.
                        episodeName = "Email Text Not to be Blank and same for website text";
                    }
                    // Within the loop bound the second clause always holds, so a button is built
                    // for every index, blank names included.
                    if (episodeName != "" || a <= theList[1].appEpisodeCount + 1)
                    {
                        Button btn = new Button(this);
                        btn.SetTextColor(Color.Red);
                        btn.SetBackgroundColor(Color.White);
                        btn.SetTextSize(Android.Util.ComplexUnitType.Dip, 22f);
                        // Tag 1 points episodeTapped at theList[1], the entry whose folder holds
                        // this app's videos.
                        btn.Tag = 1;
                        btn.Gravity = GravityFlags.Left;
                        btn.SetPadding(50, btn.PaddingTop, btn.PaddingRight, btn.PaddingBottom);
                        if (a == 0)
                        {
                            btn.Text = langClass.emailSupport;
                            btn.Click += emailTapped;
                        }
                        else if (a == 1)
                        {
                            btn.Text = langClass.webSiteMoreApps;
                            btn.Click += webSiteTapped;
                        }
                        else
                        {
                            // MinWidth is used to carry the episode number; episodeTapped reads it
                            // back with btn.MinWidth to build the video file name.
                            btn.SetMinWidth(a - 1);
                            btn.Text = (a - 1).ToString() + ". " + appEpisodesNames[a - 1];
                            btn.Click += episodeTapped;
                        }
                        // Button width is the screen width minus the 20-pixel padding on each side
                        // of the table.
                        TableRow.LayoutParams layoutParams = new TableRow.LayoutParams((this.Resources.DisplayMetrics.WidthPixels - 20 - 20), ViewGroup.LayoutParams.WrapContent);
                        btn.LayoutParameters = layoutParams;
                        TableRow tRow = new TableRow(this);
                        tRow.AddView(btn);
                        verseSelectorScrollViewerTable.AddView(tRow);
                        TableRow.LayoutParams layoutParams2 = new TableRow.LayoutParams((this.Resources.DisplayMetrics.WidthPixels), ViewGroup.LayoutParams.WrapContent);
                        layoutParams2.TopMargin = 20;
                        layoutParams2.Gravity = GravityFlags.Center;
                        tRow.LayoutParameters = layoutParams2;
                        // After the last episode a disabled button a third of the screen high is
                        // added, so the final entries can scroll up from the bottom edge.
                        if (a == theList[1].appEpisodeCount + 1)
                        {
                            TableRow tlr1 = new TableRow(this);
                            Button btn1 = new Button(this);
                            btn1.Enabled = false;
                            btn1.SetHeight(this.Resources.DisplayMetrics.HeightPixels / 3);
                            tlr1.AddView(btn1);
                            verseSelectorScrollViewerTable.AddView(tlr1);
                        }
                    }
                }
            }
            else
            {
                // asks what character and load characters
                load_Character_Subcategorys();
            }
        }

        /// <summary>
        /// Shows email, website, then one button per character with labels from
        /// pageName[1..characterCount]; each character button stores its 1-based character number
        /// in MinWidth for subCharacter_Tapped.
        /// </summary>
        private void load_Character_Subcategorys()
        {
            verseSelectorScrollViewerTable.RemoveAllViews();
            verseSelectorScrollViewer.ScrollTo(0, 0); // puts loading at top
            for (int a = 0; a <= myClass.characterCount + 1; a++)
            {
                Button btn1 = new Button(this);
                btn1.SetTextSize(Android.Util.ComplexUnitType.Dip, 22f);
                btn1.Tag = current_SubCategory_Int;
                btn1.SetTextColor(Color.Red);
                btn1.SetBackgroundColor(Color.White);
                btn1.Gravity = GravityFlags.Left;
                btn1.SetPadding(50, btn1.PaddingTop, btn1.PaddingRight, btn1.PaddingBottom);
                if (a == 0)
                {
                    btn1.Text = langClass.emailSupport;
                    btn1.Click += emailTapped;
                }
                else if (a == 1)
                {
                    btn1.Text = langClass.webSiteMoreApps;
                    btn1.Click += webSiteTapped;
                }
                else
                {
                    btn1.Text = pageName[a - 1];
                    btn1.SetMinWidth(a - 1);
                    btn1.Click += subCharacter_Tapped;
                }
                TableRow.LayoutParams layoutParams = new TableRow.LayoutParams((this.Resources.DisplayMetrics.WidthPixels - 20 - 20), ViewGroup.LayoutParams.WrapContent);
                btn1.LayoutParameters = layoutParams;
                TableRow tRow = new TableRow(this);
                tRow.AddView(btn1);
                verseSelectorScrollViewerTable.AddView(tRow);
                TableRow.LayoutParams layoutParams2 = new TableRow.LayoutParams((this.Resources.DisplayMetrics.WidthPixels), ViewGroup.LayoutParams.WrapContent);
                layoutParams2.TopMargin = 20;
                layoutParams2.Gravity = GravityFlags.Center;
                tRow.LayoutParameters = layoutParams2;
                // Same bottom spacer as in main, added after the last character button.
                if (a == myClass.characterCount + 1)
                {
                    TableRow tlr1 = new TableRow(this);
                    Button btn2 = new Button(this);
                    btn2.Enabled = false;
                    btn2.SetHeight(this.Resources.DisplayMetrics.HeightPixels / 3);
                    tlr1.AddView(btn2);
                    verseSelectorScrollViewerTable.AddView(tlr1);
                }
            }
        }

        /// <summary>
        /// Replaces the list with the episodes of the tapped character and sets
        /// loading_Sub_Character so back returns to the character list.
        /// </summary>
        private void subCharacter_Tapped(object sender, EventArgs e)
        {
            verseSelectorScrollViewerTable.RemoveAllViews();
            verseSelectorScrollViewer.ScrollTo(0, 0); // puts loading at top
            loading_Sub_Character = true;
            int character = ((Button)sender).MinWidth;
            int characterEpisodeCount = pageNameCount[character];
            int episodeOffset = 0;
            // Episodes of all characters sit one after another in appEpisodesNames, so the offset
            // is the sum of the earlier characters' counts. Example: pageNameCount 4, 3, 5 for
            // characters 1 to 3; tapping character 3 gives offset 7 and reads names at indexes
            // 8..12.
            for (int i = 1; i <= character - 1; i++)
            {
                episodeOffset = episodeOffset + pageNameCount[i];
            }
            for (int a = 1; a <= characterEpisodeCount; a++)
            {
                string episodeName = appEpisodesNames[episodeOffset + a];
                // Blank names get no button; because the spacer is added inside this check, it is
                // missing when the last name is blank.
                if (episodeName != "")
                {
                    Button btn = new Button(this);
                    btn.Text = a.ToString() + ". " + episodeName;
                    btn.SetTextSize(Android.Util.ComplexUnitType.Dip, 22f);
                    // Tag holds the character number and MinWidth the episode number within that
                    // character; episodeTapped combines them into the video path.
                    btn.Tag = character;
                    btn.SetMinWidth(a);
                    btn.Gravity = GravityFlags.Left;
                    btn.SetTextColor(Color.Red);
                    btn.SetBackgroundColor(Color.White);
                    btn.SetPadding(50, btn.PaddingTop, btn.PaddingRight, btn.PaddingBottom);
                    btn.Click += episodeTapped;
                    TableRow.LayoutParams layoutParams = new TableRow.LayoutParams((this.Resources.DisplayMetrics.WidthPixels - 20 - 20), ViewGroup.LayoutParams.WrapContent);
                    btn.LayoutParameters = layoutParams;
                    TableRow tRow = new TableRow(this);
                    tRow.AddView(btn);
                    verseSelectorScrollViewerTable.AddView(tRow);
                    TableRow.LayoutParams layoutParams2 = new TableRow.LayoutParams((this.Resources.DisplayMetrics.WidthPixels), ViewGroup.LayoutParams.WrapContent);
                    layoutParams2.TopMargin = 20;
                    layoutParams2.Gravity = GravityFlags.Center;
                    tRow.LayoutParameters = layoutParams2;
                    if (a == characterEpisodeCount)
                    {
                        TableRow tlr1 = new TableRow(this);
                        Button btn1 = new Button(this);
                        btn1.Enabled = false;
                        btn1.SetHeight(this.Resources.DisplayMetrics.HeightPixels / 3);
                        tlr1.AddView(btn1);
                        verseSelectorScrollViewerTable.AddView(tlr1);
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation and, on yes, opens an email composer addressed to devEmailAddress
        /// with the app name in the subject.
        /// </summary>
        private void emailTapped(object sender, EventArgs e)
        {
            AlertDialog.Builder dialog = new AlertDialog.Builder(this);
            // set title
            dialog.SetTitle(langClass.sendEmail);
            // set message
            dialog.SetMessage(langClass.areYouSureSendEmail);
            // negative Selected
            dialog.SetNegativeButton(langClass.noText, delegate
            {
            });
            // yes Selected
            dialog.SetPositiveButton(langClass.yesText, delegate
            {
                Intent email = new Intent(Android.Content.Intent.ActionSend);
                email.PutExtra(Intent.ExtraEmail, new string[] { devEmailAddress });
                email.PutExtra(Intent.ExtraSubject, "Android: " + myClass.appName);
                // The message/rfc822 type limits the chooser to apps that handle email; if none
                // can, StartActivity throws and the empty catch ignores it.
                email.SetType("message/rfc822");
                try
                {
                    StartActivity(email);
                }
                catch
                {
                }
            });
            dialog.Show();
            // Runs right after the dialog is shown, not after a choice, and redraws the current
            // top-level list through OnBackPressed.
            OnBackPressed();
        }

        /// <summary>
        /// Opens the website in whatever app handles the view intent; if none can, the exception is
        /// ignored.
        /// </summary>
        private void webSiteTapped(object sender, EventArgs e)
        {
            Android.Net.Uri uri = Android.Net.Uri.Parse("https://www.mediahost.example");
            Intent intent = new Intent(Intent.ActionView, uri);
            try
            {
                StartActivity(intent);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the video path from theList[Tag].folderLocation plus MinWidth + ".mp4" and passes
        /// it to playerPage. Example: Tag 3 and MinWidth 5 give theList[3]'s folder + "/5.mp4".
        /// Both branches produce the same path.
        /// </summary>
        private void episodeTapped(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            int appIndex = Convert.ToInt32(btn.Tag.ToString());  // tells what App we are choosing
            string nav_url = "";
            if (loading_Sub_Character)
            {
                nav_url = theList[appIndex].folderLocation + "/" + btn.MinWidth.ToString() + ".mp4";
            }
            else
            {
                nav_url = theList[Convert.ToInt32(btn.Tag.ToString())].folderLocation + "/" + btn.MinWidth.ToString() + ".mp4";
            }
            Intent intent = new Intent(ApplicationContext, typeof(playerPage));
            intent.PutExtra("videoUrl", nav_url);
            intent.PutExtra("Episode", btn.MinWidth.ToString());
            // ReorderToFront brings an existing playerPage instance in this task to the front
            // instead of stacking a new one.
            intent.AddFlags(ActivityFlags.ReorderToFront);
            StartActivity(intent);
        }

        /// <summary>
        /// Never calls the base method, so the back key does not close the activity: from a
        /// character's episodes it returns to the character list, otherwise it rebuilds the
        /// top-level list.
        /// </summary>
        public override void OnBackPressed()
        {
            if (loading_Sub_Character)
            {
                loading_Sub_Character = false;
                load_Character_Subcategorys();
            }
            else
            {
                main();
            }
        }

        private ScrollView verseSelectorScrollViewer;
        private TableLayout verseSelectorScrollViewerTable;
        private RelativeLayout mainLayout;
        private bool loading_Sub_Character;
        private int current_SubCategory_Int;
        public static string users_Language;
        /// <summary>
        /// Static, so the lists outlive the activity instance; entries are used from index 1, and
        /// theList[1] is the entry the flat list and the YouTube download use.
        /// </summary>
        public static List<appObject> theList = new List<appObject>();
        /// <summary>
        /// Holds every episode name in one run; characters' episodes are placed by offsets computed
        /// from pageNameCount.
        /// </summary>
        public static List<string> appEpisodesNames = new List<string>();
        public static List<string> characterName = new List<string>();
        public static List<string> pageName = new List<string>();
        public static List<int> pageNameCount = new List<int>();
        public static bool turnOfAds;
        public static bool appForHuawei = false;  // this is not the Huawei build: the update check runs
        public static string devEmailAddress = "support@mediahost.example";

        /// <summary>
        /// On the first call only, allocates 1101 app and name slots and 51 character slots, then
        /// loads the general app info; every call then loads the current app's info. The Count
        /// check keeps a recreated activity from adding the slots again.
        /// </summary>
        public static void setCurrentApp()
        {
            if (theList.Count == 0)
            {
                for (int a = 0; a <= 1100; a++)
                {
                    theList.Add(new appObject());
                    appEpisodesNames.Add("");
                }
                for (int b = 0; b <= 50; b++)
                {
                    characterName.Add("");
                    pageName.Add("");
                    pageNameCount.Add(0);
                }
                myClass.setGeneralAppInfo();
            }
            myClass.getAppInfo();
        }
    }
}
