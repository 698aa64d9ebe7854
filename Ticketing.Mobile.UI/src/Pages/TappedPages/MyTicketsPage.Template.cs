/*
 * Builds in code the ticket card of the My Tickets list: a white framed stack with the bold event
 * name, rows of caption and value, and the barcode caption. Row values bind through the Item path
 * into the ticket model, while the barcode tap reaches up to the page.
 */
using Ticketing.Mobile.Core.Resources;
using Ticketing.Mobile.UI.Controllers;
using Xamarin.Forms;

namespace Ticketing.Mobile.UI.Pages.TappedPages
{
	public partial class MyTicketsPage
	{
		private sealed partial class TemplateLoader
		{
			/// <summary>
			/// The ticket card of the list: bound to a CommonItemViewModel of TicketModel; a tap on its
			/// barcode row runs the page's ShowBarcode with the item.
			/// </summary>
			internal object LoadDataTemplate ()
			{
				var rows = new StackLayout { Spacing = 4 };

				var eventLabel = new CommonLabel { FontAttributes = FontAttributes.Bold, FontSize = 18, TextColor = Color.Black };
				eventLabel.SetBinding (Label.TextProperty, "Item.EventName");
				rows.Children.Add (eventLabel);

				// The date and time rows bind the same EventDateTime, and each binding's format
				// picks the part it shows; a later change to the value updates both rows.
				AddRow (rows, Res.MyTickets_Date, "Item.EventDateTime", "{0:dd/MM/yyyy}");
				AddRow (rows, Res.MyTickets_Time, "Item.EventDateTime", "{0:HH:mm}");
				AddRow (rows, Res.MyTickets_Place, "Item.VenueName");
				AddRow (rows, Res.MyTickets_StandName, "Item.StandName");
				AddRow (rows, Res.MyTickets_Section, "Item.SectionDescription");
				AddRow (rows, Res.MyTickets_Seat_Row, "Item.SeatRow");
				AddRow (rows, Res.MyTickets_Seat, "Item.SeatNumber");

				var barcodeLabel = new CommonLabel {
					Margin = new Thickness (0, 10, 0, 0),
					FontAttributes = FontAttributes.Bold,
					HorizontalOptions = LayoutOptions.Center,
					Text = Res.MyTickets_Barcode,
					TextColor = Color.Black
				};
				var barcodeTap = new TapGestureRecognizer ();
				// With root as the source, the path is read from the page's context rather than
				// the item's, where ShowBarcode would not be found.
				barcodeTap.SetBinding (TapGestureRecognizer.CommandProperty, new Binding ("BindingContext.ShowBarcode", source: root));
				// The path "." passes the whole bound item, the wrapper rather than its Item, as
				// the command parameter.
				barcodeTap.SetBinding (TapGestureRecognizer.CommandParameterProperty, ".");
				barcodeLabel.GestureRecognizers.Add (barcodeTap);
				rows.Children.Add (barcodeLabel);

				return new Frame {
					Margin = new Thickness (0, 0, 0, 10),
					Padding = new Thickness (15),
					BackgroundColor = Color.White,
					CornerRadius = 15f,
					HasShadow = false,
					Content = rows
				};
			}

			/// <summary>
			/// With no format the row shows the value's plain text, as the seat row and seat number
			/// ints do.
			/// </summary>
			static void AddRow (StackLayout rows, string caption, string path, string format = null)
			{
				var value = new CommonLabel { HorizontalOptions = LayoutOptions.EndAndExpand, TextColor = Color.Black };
				value.SetBinding (Label.TextProperty, new Binding (path, stringFormat: format));
				rows.Children.Add (new StackLayout {
					Orientation = StackOrientation.Horizontal,
					Children = { new CommonLabel { Text = caption, TextColor = Color.Gray }, value }
				});
			}
		}
	}
}
