/*
 * Code-behind for a settings tab-view item; the constructor adds no logic beyond loading the
 * compiled XAML.
 */
using Ticketing.Mobile.Core.Resources;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms.Xaml;

namespace Ticketing.Mobile.UI.Pages.TappedPages.TabViewItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsTabViewItem : TabViewItem
    {
        public SettingsTabViewItem()
        {
            // Builds the child views declared in XAML.
            InitializeComponent();
        }
    }
}
