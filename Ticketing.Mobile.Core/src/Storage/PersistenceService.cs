using Newtonsoft.Json;
using Plugin.SecureStorage;
using Ticketing.Mobile.Core.Services.Interface;

namespace Ticketing.Mobile.Core.Storage
{
    /// <summary>
    /// Keeps values as JSON in the device's secure storage, so they outlive a restart.
    /// </summary>
    public class PersistenceService : IPersistenceService
    {
        public T Get<T>(string key)
        {
            var json = CrossSecureStorage.Current.GetValue(key);
            return json == null ? default : JsonConvert.DeserializeObject<T>(json);
        }

        public void Set<T>(string key, T value) => CrossSecureStorage.Current.SetValue(key, JsonConvert.SerializeObject(value));

        public void Remove(string key) => CrossSecureStorage.Current.DeleteKey(key);
    }
}
