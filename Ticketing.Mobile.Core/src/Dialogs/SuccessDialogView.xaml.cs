/*
 * Success dialog: a press on its button calls DialogNotifier.Complete, which closes it and ends
 * the caller's awaited ShowAsync.
 */
using System;
using AiForms.Dialogs;
using Xamarin.Forms.Xaml;

namespace Ticketing.Mobile.Core.Dialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SuccessDialogView : DialogView
    {
        public SuccessDialogView()
        {
            InitializeComponent();
        }

        void OnButtonClicked(object sender, EventArgs e) => DialogNotifier.Complete();
    }
}
