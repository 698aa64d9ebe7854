// Stand-in for Plugin.SecureStorage (no registry here serves it): the device stand-in keeps the values.
namespace Plugin.SecureStorage.Abstractions
{
    public interface ISecureStorage
    {
        string GetValue(string key, string defaultValue = null);
        bool SetValue(string key, string value);
        bool DeleteKey(string key);
    }
}

namespace Plugin.SecureStorage
{
    public static class CrossSecureStorage
    {
        public static Abstractions.ISecureStorage Current { get; set; }
    }
}
