/*
 * The single step that prepares the app and opens its first page.
 */
using System.Threading.Tasks;

namespace Ticketing.Mobile.Core.Services.Interface
{
    public interface IStartupService
    {
        Task ProcessStartup();
    }
}
