/*
 * Failure dialog whose button caption is read by reflection from the caller's context; a press
 * closes it through DialogNotifier.Complete.
 */
using System;
using System.Linq;
using AiForms.Dialogs;
using Xamarin.Forms.Xaml;

namespace Ticketing.Mobile.Core.Dialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FailedDialogView : DialogView
    {
        public FailedDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Callers name the button's text ButtonText, Button1 or OkButtonText.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The first non-null string wins: a context with Button1 "Retry" and OkButtonText "OK"
            // shows Retry. Non-string values are skipped, and finding none leaves the text null.
            button.Text = new[] { "ButtonText", "Button1", "OkButtonText" }
                .Select(name => BindingContext?.GetType().GetProperty(name)?.GetValue(BindingContext) as string)
                .FirstOrDefault(text => text != null);
        }

        void OnButtonClicked(object sender, EventArgs e) => DialogNotifier.Complete();
    }
}
