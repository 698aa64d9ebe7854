/*
 * Gives the notifications page a view model titled from the Notifications_Title resource.
 */
using Ticketing.Mobile.Core.Resources;

namespace Ticketing.Mobile.Core.ViewModels
{
    public class NotificationViewModel : BaseViewModel
    {
        public NotificationViewModel():base(Resources.Res.Notifications_Title)
        {
            
        }
    }
}
