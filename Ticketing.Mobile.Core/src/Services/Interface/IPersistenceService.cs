/*
 * Typed values by string key; PersistenceService keeps them as JSON in secure storage.
 */
namespace Ticketing.Mobile.Core.Services.Interface
{
    public interface IPersistenceService
    {
        T Get<T>(string key);
        void Set<T>(string key, T value);
        void Remove(string key);
    }
}
