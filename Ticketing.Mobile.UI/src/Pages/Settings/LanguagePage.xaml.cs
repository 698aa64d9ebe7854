/*
 * A Settings page bound to LanguageViewModel, which MvvmCross shows wrapped in a navigation page
 * and keeps in the back history.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Ticketing.Mobile.Core.ViewModels.Settings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ticketing.Mobile.UI.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = true, NoHistory = false)]
    public partial class LanguagePage : MvxContentPage<LanguageViewModel>
    {
        public LanguagePage()
        {
            // Builds the page from its compiled XAML markup, so the elements named there exist
            // only after this call.
            InitializeComponent();
        }
    }
}
