/*
 * Presents the collection-selection view model as a page wrapped in a navigation page without
 * animation, and clears the list's selection whenever the page appears.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Ticketing.Mobile.Core.ViewModels.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ticketing.Mobile.UI.Pages.Common
{
    [MvxContentPagePresentation(WrapInNavigationPage = true, NoHistory = false, Animated = false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommonCollectionSelectionPage : MvxContentPage<CommonCollectionSelectionViewModel>
    {
        public CommonCollectionSelectionPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Resetting the selection on each appearance keeps a previously chosen row from
            // staying selected when the user returns, so the same row can be picked again.
            list.SelectedItem = null;
        }
    }
}
