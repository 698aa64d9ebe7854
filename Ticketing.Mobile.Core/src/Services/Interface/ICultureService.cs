/*
 * StartupService calls SetupCulture with no argument as its first step at startup.
 */
namespace Ticketing.Mobile.Core.Services.Interface
{
    public interface ICultureService
    {
        string SetupCulture(string culture = null);
        string GetCurrentCulture();
        string GetSystemLocale();
    }
}
