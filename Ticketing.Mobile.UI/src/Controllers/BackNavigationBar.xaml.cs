/*
 * A reusable header bar, a Grid whose title label and home and edit buttons are driven by four
 * bindable properties. Each property's change callback copies the new value straight onto a named
 * child from the XAML, so the CLR wrappers only route through GetValue and SetValue.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ticketing.Mobile.UI.Controllers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BackNavigationBar : Grid
    {
        public BackNavigationBar()
        {
            // This creates TitleLabel, HomeButton and EditButton, which every change callback
            // casts to and dereferences, so it must run before any property is set.
            InitializeComponent( );
        }

        /// <summary>
        /// The `as string` cast means setting null clears the label text instead of throwing.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(
            "Title",
            typeof( string ),
            typeof( BackNavigationBar ),
            string.Empty, defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: ( bindable, value, newValue ) =>
            {
                ( (BackNavigationBar)bindable ).TitleLabel.Text = newValue as string;
            } );

        public string Title
        {
            get { return (string)GetValue( TitleProperty ); }
            set { SetValue( TitleProperty, value ); }
        }

        /// <summary>
        /// The callback fires only when the value actually changes, so the white default never
        /// reaches the label on its own; until set, the label keeps whatever colour the XAML gives
        /// it.
        /// </summary>
        public static readonly BindableProperty TitleTextColorProperty = BindableProperty.Create(
            "TitleTextColor",
            typeof( Color ),
            typeof( BackNavigationBar ),
            Color.White, defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: ( bindable, value, newValue ) =>
            {
                ( (BackNavigationBar)bindable ).TitleLabel.TextColor = (Color)newValue;
            } );

        public Color TitleTextColor
        {
            get { return (Color)GetValue( TitleTextColorProperty ); }
            set { SetValue( TitleTextColorProperty, value ); }
        }

        /// <summary>
        /// Toggles HomeButton visibility; with the default false, the button's starting visibility
        /// comes from the XAML.
        /// </summary>
        public static readonly BindableProperty HasHomeButtonProperty = BindableProperty.Create(
            "HasHomeButton",
            typeof( bool ),
            typeof( BackNavigationBar ),
            defaultValue: false, defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: ( bindable, value, newValue ) =>
            {
                ( (BackNavigationBar)bindable ).HomeButton.IsVisible = (bool)newValue;
            } );

        public bool HasHomeButton
        {
            get { return (bool)GetValue( HasHomeButtonProperty ); }
            set { SetValue( HasHomeButtonProperty, value ); }
        }

        /// <summary>
        /// Same pattern as HasHomeButton, applied to EditButton.
        /// </summary>
        public static readonly BindableProperty HasEditButtonProperty = BindableProperty.Create(
            "HasEditButton",
            typeof( bool ),
            typeof( BackNavigationBar ),
            defaultValue: false, defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: ( bindable, value, newValue ) =>
            {
                ( (BackNavigationBar)bindable ).EditButton.IsVisible = (bool)newValue;
            } );

        public bool HasEditButton
        {
            get { return (bool)GetValue( HasEditButtonProperty ); }
            set { SetValue( HasEditButtonProperty, value ); }
        }
    }
}
