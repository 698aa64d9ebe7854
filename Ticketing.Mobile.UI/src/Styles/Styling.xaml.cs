/*
 * Code-behind for a XAML resource dictionary, compiled ahead of time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Ticketing.Mobile.UI.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styling : ResourceDictionary
    {
        public Styling()
        {
            // Loads the resources declared in the paired XAML into this dictionary.
            InitializeComponent();
        }
    }
}
