/*
 * Builds the dashboard's bottom tab bar in code and keeps the view model's title in step with the
 * selected tab. After the XAML loads, the constructor adds loyalty and tickets tabs only when the
 * pre-assigned team enables them, then a settings tab. The title is set for position 0 when the
 * view model arrives, then on each selection change, from the type of the tab at that position.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Ticketing.Mobile.Core.ViewModels;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Ticketing.Mobile.UI.Pages.TappedPages.TabViewItems;
using Ticketing.Mobile.Core.Resources;
using Ticketing.Mobile.Core.Settings;

namespace Ticketing.Mobile.UI.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = true, NoHistory = true, Animated = true)]
    public partial class DashboardPage : MvxContentPage<DashboardViewModel>
    {
        public DashboardPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since it adds the tab view to parentGrid from the
            // XAML.
            viewInit();
        }
        
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
        }
        TabView tabView {get;set;}
        private void viewInit()
        {
            tabView = new TabView();
            tabView.IsSwipeEnabled = true;
            tabView.SelectionChanged += TabView_SelectionChanged;
            tabView.TabStripPlacement = TabStripPlacement.Bottom;
            tabView.TabStripBackgroundColor = Color.White;
            tabView.TabStripHeight = 80;
            tabView.TabContentBackgroundColor = Color.Transparent;
            if (AppSettings.PreAssignedTeam.EnableLoyalty)
            {
                tabView.TabItems.Add(new LoyaltyTabViewItem());
            }
            if (AppSettings.PreAssignedTeam.EnableTickets)
            {
                tabView.TabItems.Add(new TicketsTabViewItem());
            }
            // Added unconditionally, so the tab list is never empty and position 0 always exists.
            tabView.TabItems.Add(new SettingsTabViewItem());

            // UI Building
           parentGrid.Children.Add(tabView);
        }
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            Device.BeginInvokeOnMainThread(()=>{
                // With loyalty enabled position 0 is loyalty; with only tickets it is tickets;
                // with neither it is settings.
                ViewModel.Title = returnTitleBasedOnPostion(0);
            });
        }
        private void TabView_SelectionChanged(object sender, TabSelectionChangedEventArgs e)
        {
            ViewModel.Title = returnTitleBasedOnPostion(e.NewPosition);
        }

        /// <summary>
        /// Matches the exact runtime type, so a subclass of a tab item would fall through to an
        /// empty title.
        /// </summary>
        private string returnTitleBasedOnPostion(int position)
        {
            if(tabView == null)
            {
                return string.Empty;
            }
            if (tabView.TabItems[position].GetType() == typeof(TicketsTabViewItem))
            {
                return Res.MyTickets_Title;
            }
            else if (tabView.TabItems[position].GetType() == typeof(LoyaltyTabViewItem))
            {
                return Res.LoyaltyPage_Title;
            }
            else if (tabView.TabItems[position].GetType() == typeof(SettingsTabViewItem))
            {
                return Res.Settings_Title;
            }
            return string.Empty;
        }
    }
}
