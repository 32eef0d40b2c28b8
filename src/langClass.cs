/*
 * Keeps every user-facing text as a static string that screens and dialogs read directly, so all
 * activities share one copy. The tests compare dialog titles, messages and button texts against
 * these same fields rather than against literal words.
 */
namespace content
{
    // The on-screen texts in the device's language; loadLanguage fills every field.
    public class langClass
    {
        public static string noInternet;
        public static string goBackLoadAnotherVideo;
        public static string success;
        public static string noAccountSubExpired;
        public static string subscribeText;
        public static string ifYouChoose;
        public static string oncePaymentAccepted;
        public static string closeText;
        public static string signInText;
        public static string ifYouHavePaid;
        public static string enterEmail;
        public static string youAreSignedIn;
        public static string caseSensitive;
        public static string freeTrialExpired;
        public static string extraTime;
        public static string additionalTime;
        public static string yesText;
        public static string subscribeMessage;
        public static string toEnableFullScreen;
        public static string waitForAdsToLoad;
        public static string onceAdsFinished;
        public static string clickOnVideoMakeBig;
        public static string toRemoveAdsAndFullScreen;
        /// <summary>
        /// areYouSureSendEmail and sendEmail are the message and title of the dialog that asks
        /// before a support email is sent.
        /// </summary>
        public static string areYouSureSendEmail;
        public static string sendEmail;
        public static string noText;
        /// <summary>
        /// emailSupport and webSiteMoreApps label the first two buttons of the start screen.
        /// </summary>
        public static string emailSupport;
        public static string webSiteMoreApps;
        public static string rewardVideo;
        public static string watchRewardVideo;
        public static string rewardVideoFinished;
        public static string download;
        /// <summary>
        /// instructions and instructionsBody are the title and message of the dialog that follows
        /// accepting the update offer headed by updateAvail.
        /// </summary>
        public static string instructions;
        public static string instructionsBody;
        public static string updateAvail;
        public static string downloadUpdate;
    }
}
