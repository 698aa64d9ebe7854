/*
 * Builds the active-tickets screen in code. A white page holds an absolute layout, which holds a
 * title label and a rounded frame wrapping a pull-to-refresh view around a collection list. The
 * refresh state, the refresh command and the list items are bound by property name to the binding
 * context, so that object must expose IsRefreshing, RefreshCommand and MyTickets. Each item's
 * layout comes from a data template whose loading is delegated to a nested loader that holds the
 * page's chain of parent elements.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Ticketing.Mobile.Core.Resources;
using Ticketing.Mobile.UI.Controllers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ticketing.Mobile.UI.Pages.TappedPages
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	[MvxContentPagePresentation (WrapInNavigationPage = true, NoHistory = true, Animated = true)]
	public partial class MyTicketsPage : MvxContentView
	{
		/// <summary>
		/// Kept as a field so the list stays reachable after construction; it is only assigned in
		/// InitializeComponent.
		/// </summary>
		private CollectionView mainCollection;

		public MyTicketsPage ()
		{
			InitializeComponent ();
		}

		private void InitializeComponent ()
		{
			BackgroundColor = Color.White;

			var parentContainer = new AbsoluteLayout ();
			// The resource lookup throws if the key is missing and the cast throws if the value is
			// not a Style, so app resources must define ParentContainer as a Style.
			parentContainer.Style = (Style)Application.Current.Resources ["ParentContainer"];

			var childContainer = new StackLayout {
				Padding = new Thickness (0, 0, 0, 25)
			};
			childContainer.Style = (Style)Application.Current.Resources ["ChildContainer"];

			var titleLabel = new CommonLabel {
				Padding = new Thickness (15, 20, 15, 10),
				BackgroundColor = Color.White,
				FontSize = 20,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Text = Res.MyTickets_Active,
				TextColor = Color.Black
			};
			childContainer.Children.Add (titleLabel);

			var ticketsFrame = new Frame {
				Margin = new Thickness (0),
				Padding = new Thickness (10),
				BackgroundColor = new Color (0.9137254953384399, 0.9137254953384399, 0.9254902005195618, 1.0),
				CornerRadius = 15f,
				HasShadow = false,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};

			var refreshView = new RefreshView ();
			// Binding paths are plain strings; a misspelled or absent property is not a compile
			// error and just leaves the value unbound.
			refreshView.SetBinding (RefreshView.IsRefreshingProperty, "IsRefreshing");
			refreshView.SetBinding (RefreshView.CommandProperty, "RefreshCommand");

			mainCollection = new CollectionView {
				StyleId = "mainCollection",
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			mainCollection.SetBinding (ItemsView.ItemsSourceProperty, "MyTickets");

			var itemTemplate = new DataTemplate ();
			// parentValues runs from the innermost element to the outermost, ending with the page
			// itself.
			var templateLoader = new TemplateLoader {
				parentValues = new object[] { itemTemplate, mainCollection, refreshView, ticketsFrame, childContainer, parentContainer, this },
				root = this
			};
			((Xamarin.Forms.Internals.IDataTemplate)itemTemplate).LoadTemplate = templateLoader.LoadDataTemplate;
			mainCollection.ItemTemplate = itemTemplate;

			// The tree is assembled inside out and Content is set last, so the page receives the
			// finished hierarchy.
			refreshView.Content = mainCollection;
			ticketsFrame.Content = refreshView;
			childContainer.Children.Add (ticketsFrame);
			parentContainer.Children.Add (childContainer);
			Content = parentContainer;
		}

		private sealed partial class TemplateLoader
		{
			internal object[] parentValues;
			internal MyTicketsPage root;
		}
	}
}
