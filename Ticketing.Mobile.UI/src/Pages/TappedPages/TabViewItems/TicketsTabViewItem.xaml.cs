/*
 * Code-behind for a tab-view item whose layout is declared wholly in XAML compiled at build time.
 */
using Ticketing.Mobile.Core.Resources;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms.Xaml;

namespace Ticketing.Mobile.UI.Pages.TappedPages.TabViewItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketsTabViewItem : TabViewItem
    {
        public TicketsTabViewItem()
        {
            // Builds this item's XAML-declared content.
            InitializeComponent();
        }
    }
}
