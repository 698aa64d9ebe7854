/*
 * Prepares the app at launch and picks its first page by whether a saved token exists.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Ticketing.Mobile.Core.Services.Interface;
using Ticketing.Mobile.Core.ViewModels;

namespace Ticketing.Mobile.Core.Services
{
    public class StartupService : IStartupService
    {
        private readonly ICultureService _culture;
        private readonly IDataService _data;
        private readonly IIdentityService _identity;
        private readonly IMvxNavigationService _navigation;

        public StartupService(ICultureService culture, IDataService data, IIdentityService identity, IMvxNavigationService navigation)
        {
            _culture = culture;
            _data = data;
            _identity = identity;
            _navigation = navigation;
        }

        /// <summary>
        /// A saved session opens the Dashboard, otherwise the Landing page; either becomes the new root.
        /// </summary>
        public async Task ProcessStartup()
        {
            // Both setup calls come before navigating, so the first page's view model already
            // finds the culture set and the token provider wired.
            _culture.SetupCulture();
            _data.InitializeTokenProvider();
            var presentation = new MvxBundle(new Dictionary<string, string> { ["NavigationMode"] = "ReplaceRootOut" });
            // No saved identity and an empty token both mean signed out. A saved token is not
            // checked with the server here, so an expired one still opens the Dashboard.
            if (string.IsNullOrEmpty(_identity.Identity?.Token))
                await _navigation.Navigate<LandingViewModel>(presentation);
            else
                await _navigation.Navigate<DashboardViewModel>(presentation);
        }
    }
}
