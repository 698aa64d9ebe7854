/*
 * Login page bound to LoginViewModel, shown without animation inside a navigation page and kept in
 * back history; after its XAML is built, it loads a team image from an embedded SVG named by the
 * pre-assigned team's portal code.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Ticketing.Mobile.Core.Settings;
using Ticketing.Mobile.Core.ViewModels;
using Ticketing.Mobile.UI.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ticketing.Mobile.UI.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = true, NoHistory = false, Animated = false)]
    public partial class LoginPage : MvxContentPage<LoginViewModel>
    {
        public LoginPage()
        {
            InitializeComponent();

            // Must come after InitializeComponent, which creates svgTeamImage from the XAML.
            loadTeamIcon();
        }

        private void loadTeamIcon()
        {
            // The resource name is the portal code plus ".svg", so each pre-assigned team needs a
            // matching embedded file.
            svgTeamImage.Source = EmbeddedHelper.LocalResourceUri($"{AppSettings.PreAssignedTeam.PortalCode}.svg");
        }
    }
}
