/*
 * Code-behind for an MvvmCross page bound to ProfileViewModel, shown inside a navigation page with
 * animation and kept in the back stack.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Ticketing.Mobile.Core.ViewModels;
using Xamarin.Forms.Xaml;

namespace Ticketing.Mobile.UI.Pages.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = true, NoHistory = false, Animated = true)]
    public partial class ProfilePage : MvxContentPage<ProfileViewModel>
    {
        public ProfilePage()
        {
            // Builds the XAML-defined layout, which is compiled ahead of time, so named elements
            // exist only after this call.
            InitializeComponent();
        }
    }
}
