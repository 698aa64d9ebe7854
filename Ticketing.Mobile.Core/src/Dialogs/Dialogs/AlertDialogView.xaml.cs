/*
 * A press on the button calls DialogNotifier.Complete, which closes the alert and ends the
 * caller's awaited ShowAsync; the layout comes from the XAML.
 */
using System;
using AiForms.Dialogs;
using Xamarin.Forms.Xaml;

namespace Ticketing.Mobile.Core.Dialogs.Dialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertDialogView : DialogView
    {
        public AlertDialogView()
        {
            InitializeComponent();
        }

        void OnButtonClicked(object sender, EventArgs e) => DialogNotifier.Complete();
    }
}
