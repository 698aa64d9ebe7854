/*
 * MvvmCross page for LandingViewModel, wrapped in a navigation page and kept out of back history,
 * that shows a background SVG chosen by the pre-assigned team's portal code.
 */
using FFImageLoading.Cache;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Ticketing.Mobile.Core.ViewModels;
using Ticketing.Mobile.UI.Extensions;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using Ticketing.Mobile.Core.Settings;

namespace Ticketing.Mobile.UI.Pages
{
    [MvxContentPagePresentation(
        WrapInNavigationPage = true,
        NoHistory = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LandingPage : MvxContentPage<LandingViewModel>
	{
		public LandingPage ()
		{
			InitializeComponent ();

            // Must follow InitializeComponent, which creates svgCachedImage.
            initBackgroundLogo();
        }

        void initBackgroundLogo()
        {
            // A portal code of ABC loads the embedded resource ABC.svg.
            svgCachedImage.Source = EmbeddedHelper.LocalResourceUri(AppSettings.PreAssignedTeam.PortalCode + ".svg");
        }
	}
}
