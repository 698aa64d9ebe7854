/*
 * Splash page that, once its XAML is built, sets its SVG image from an embedded file named after
 * the pre-assigned team's portal code.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Ticketing.Mobile.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Svg.Forms;
using Ticketing.Mobile.Core.Settings;
using Ticketing.Mobile.UI.Extensions;

namespace Ticketing.Mobile.UI.Pages
{
    [MvxContentPagePresentation(WrapInNavigationPage = false, NoHistory = true, Animated = false, Title = "")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SplashScreenPage : MvxContentPage<SplashScreenViewModel>
    {
        public SplashScreenPage()
        {
            InitializeComponent();

            // This must run after InitializeComponent, which creates svgCachedImage.
            initBackgroundLogo();

        }
        void initBackgroundLogo()
        {
            // For example, a portal code of ABC loads ABC.svg.
            svgCachedImage.Source = EmbeddedHelper.LocalResourceUri($"{AppSettings.PreAssignedTeam.PortalCode}.svg");
        }
    }
}
