/*
 * Defines the MvvmCross Forms page for the change-password view model, shown animated inside a
 * navigation page and kept in back history.
 */
using System.Net.Http;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Ticketing.Mobile.Core.ViewModels.Settings.Profile;

namespace Ticketing.Mobile.UI.Pages.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = true, NoHistory = false, Animated = true)]
    public partial class ChangePasswordPage : MvxContentPage<ChangePasswordViewModel>
    {        
        public ChangePasswordPage()
        {
            // Builds the compiled XAML layout, so named controls and bindings exist only after
            // this call.
            InitializeComponent ();
        }
    }
}
