/*
 * Sold ticket states with explicit, non-contiguous numbers, where None is the zero default.
 */
namespace Ticketing.Mobile.Common.Enums
{
    public enum SoldTicketStatuses
    {
        None = 0,
        Validated = 1,
        PreReserved = 5,
        Archived = 6,
        ScannedIn = 7,
        Cancelled = 8
    }
}
