/*
 * An Entry whose settings come from its XAML; the code adds no behaviour to Entry.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ticketing.Mobile.UI.Controllers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommonEntry : Entry
    {
        public CommonEntry()
        {
            InitializeComponent();
        }
    }
}
