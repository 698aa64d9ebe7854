/*
 * Code-behind for a tab-view item whose content comes entirely from its paired,
 * build-time-compiled XAML.
 */
using Ticketing.Mobile.Core.Resources;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms.Xaml;

namespace Ticketing.Mobile.UI.Pages.TappedPages.TabViewItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoyaltyTabViewItem : TabViewItem
    {
        public LoyaltyTabViewItem()
        {
            // Loads the compiled XAML into this item.
            InitializeComponent();
        }
    }
}
