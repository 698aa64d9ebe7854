/*
 * A Label subclass whose constructor only loads its XAML-compiled markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ticketing.Mobile.UI.Controllers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommonLabel : Label
    {
        public CommonLabel()
        {
            InitializeComponent();
        }
    }
}
