/*
 * Main screen view model with no behavior beyond BaseViewModel's.
 */
using MvvmCross.Navigation;

namespace Ticketing.Mobile.Core.ViewModels.Main
{
    public class MainViewModel : BaseViewModel
    {
        public MainViewModel()
        {
        }
    }
}
