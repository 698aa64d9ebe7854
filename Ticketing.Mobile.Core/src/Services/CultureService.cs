/*
 * Chooses and applies the app's culture by trying locales in order. Each candidate is set on the
 * current thread, as the default for new threads, and on the Res resource manager. SetupCulture
 * drives the fallback chain through SetupLocale, which records the last locale it applied in
 * _currentGlobalLocale. GetCurrentCulture reads that field and falls back to DefaultLocale when
 * nothing has been applied.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Ticketing.Mobile.Core.Resources;
using Ticketing.Mobile.Core.Services.Interface;
using Ticketing.Mobile.Core.Settings;

namespace Ticketing.Mobile.Core.Services
{
    public class CultureService : ICultureService
    {
        public const string DefaultLocale = "en-gb";

        private string _currentGlobalLocale = null;
        /// <summary>
        /// SetupCulture only returns codes in this list; any other locale, even one that applies
        /// without error, is reported as DefaultLocale.
        /// </summary>
        private static readonly string[] SupportedLocales = new string[] { AppSettings.GreekLocale, AppSettings.RussianLocale, DefaultLocale };

        public CultureService()
        {
        }

        public string SetupCulture(string culture = null)
        {
            var defaultLocale = culture;
            try
            {
                // if the culture sent in is supported, use it
                if (culture == null || !SetupLocale(culture))
                {
                    // system locale? use it
                    defaultLocale = GetSystemLocale();
                    if (!SetupLocale(defaultLocale))
                    {
                        SetupLocale(DefaultLocale);
                        defaultLocale = DefaultLocale;
                    }
                }
            }
            catch
            {
                // Reached only if something outside SetupLocale throws, such as reading the system
                // locale, because SetupLocale catches its own exceptions; no culture is applied in
                // this branch.
                defaultLocale = DefaultLocale;
            }

            // Example: SetupCulture("ru") applies Russian and returns "ru", while
            // SetupCulture("fr") applies French, keeps defaultLocale as "fr", and then returns
            // "en-gb".
            return SupportedLocales.Contains(defaultLocale) ? defaultLocale : DefaultLocale;
        }

        protected bool SetupLocale(string locale)
        {
            try
            {
                var ci = new CultureInfo(locale);
                Thread.CurrentThread.CurrentCulture = ci;
                Thread.CurrentThread.CurrentUICulture = ci;

                CultureInfo.DefaultThreadCurrentCulture = ci;
                CultureInfo.DefaultThreadCurrentUICulture = ci;

                // update the resx resource manager
                Res.Culture = ci;
                // Recorded only after every assignment above has succeeded, so a failed attempt
                // leaves the previously applied locale in place.
                _currentGlobalLocale = locale;
            }
            catch (Exception ex)
            {
                // localisation file not found
                Console.WriteLine(ex.Message);
                return false;
            }

            return true;
        }

        public string GetCurrentCulture()
        {
            // Stores DefaultLocale on the first read when nothing was applied, so later calls
            // return it too.
            return _currentGlobalLocale = _currentGlobalLocale ?? DefaultLocale;
        }

        public string GetSystemLocale()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }
    }
}
