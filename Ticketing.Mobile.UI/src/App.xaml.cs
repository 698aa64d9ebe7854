/*
 * The Forms application; Phone.Start hands it to MvxFormsSetup beside the core app.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ticketing.Mobile.UI
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
        }
    }
}
