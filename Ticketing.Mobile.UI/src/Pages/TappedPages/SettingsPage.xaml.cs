/*
 * Code-behind for a XAML-defined settings view, compiled at build time, which MvvmCross presents
 * animated, wrapped in a navigation page and kept out of navigation history.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ticketing.Mobile.UI.Pages.TappedPages
{
    /// <summary>
    /// Settings page
    /// </summary>
    [MvxContentPagePresentation(WrapInNavigationPage = true, NoHistory = true, Animated = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : MvxContentView
    {
        /// <summary>
        /// Settings page
        /// </summary>
        public SettingsPage()
        {
            // Builds the XAML layout and assigns its named elements, so it must run before any
            // code uses them.
            InitializeComponent();
        }
    }
}
