/*
 * Holds app-wide constants: the API base address and key, the locale codes that CultureService
 * accepts, the embedded resource prefix, and the team profile this build is bound to.
 */
using Ticketing.Mobile.Core.Settings.AssignedAppTeamSettings;

namespace Ticketing.Mobile.Core.Settings
{
    public class AppSettings
    {
        public const string BaseUrl = "https://api.ticketing-portal.example/Ticketing";
        public const string _key = "YOUR_API_KEY";

        public const string EnglishLocale = "en-gb";
        public const string GreekLocale = "el";
        public const string RussianLocale = "ru";

        /// <summary>
        /// Reads through the lazy TeamSettings getter each time, so it returns the one shared
        /// Norrera instance.
        /// </summary>
        public static AssignedAppTeamModel PreAssignedTeam { get => TeamSettings.Norrera; }

        public const string CommonResourceDirectory = "resource://Ticketing.Mobile.UI.";
    }
}
