/*
 * Maps objects to a requested type and clones them, generic in the result.
 */
namespace Ticketing.Mobile.Core.Services.Interface
{
    public interface IMappingService
    {
        T Map<T>(object source);
        T Map<T>(object source, System.Type destinationType);
        T Clone<T>(T source);
    }
}
