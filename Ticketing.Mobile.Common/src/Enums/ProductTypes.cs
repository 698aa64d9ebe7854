/*
 * Kinds of sold product, numbered from 1, so the default value 0 has no name.
 */
namespace Ticketing.Mobile.Common.Enums
{
    public enum ProductTypes
    {
        SimpleTicket = 1,
        SeasonTicket = 2,
        SingleEventPackage = 3,
        MultipleEventsPackage = 4,
        Future = 5
    }
}
