/*
 * Shows a page, wrapped in a navigation page and kept out of history, whose SVG image is pointed
 * at a resource named after the dashboard view model's selected team code whenever its binding
 * context changes.
 */
using MvvmCross.Forms.Presenters.Attributes;
using Ticketing.Mobile.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ticketing.Mobile.UI.Pages.TappedPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = true, NoHistory = true, Animated = true)]
    public partial class LoyaltyPage
    {
        public LoyaltyPage()
        {
            InitializeComponent();
        }


        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Any other view model type leaves the image source as it was.
            if (ViewModel is DashboardViewModel vm)
            {
                // A team code of "ABC" produces the resource name "ABC.svg".
                svgTeamImage.Source = Extensions.EmbeddedHelper.LocalResourceUri(vm.SelectedTeamCode + ".svg");
            }
        }
    }
}
