/*
 * MvvmCross shows this ForgotPasswordViewModel page wrapped in a navigation page and keeps it in
 * the back stack.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Ticketing.Mobile.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ticketing.Mobile.UI.Pages.Auth
{
    [MvxContentPagePresentation(WrapInNavigationPage = true, NoHistory = false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPasswordPage : MvxContentPage<ForgotPasswordViewModel>
    {
        public ForgotPasswordPage()
        {
            // Builds the compiled XAML layout; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
