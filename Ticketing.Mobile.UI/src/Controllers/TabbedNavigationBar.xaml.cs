/*
 * A Grid-based bar with a bindable Title shown in a label from its XAML. Each change to Title runs
 * a callback that fades that label out, swaps its text, then fades it back in.
 */
using System;
using Ticketing.Mobile.UI.Animations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ticketing.Mobile.UI.Controllers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedNavigationBar : Grid
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(TabbedNavigationBar), string.Empty,
            BindingMode.OneWay, null, (bindable, value, newValue) =>
            {
                // The callback is static, so it casts the bindable back to reach this bar's own
                // label.
                HandleTitleAnimation(newValue as string, ((TabbedNavigationBar)bindable).TitleLabel);
            });

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public TabbedNavigationBar()
        {
            InitializeComponent();
        }

        private async static void HandleTitleAnimation(string title, Label titleLabel)
        {
            // The text is set between the awaited fades, so it changes while the label is hidden.
            await ViewAnimations.FadeOut(titleLabel, 200u);
            titleLabel.Text = title;
            await ViewAnimations.FadeIn(titleLabel, 200u);
        }
    }
}
