/*
 * The saved signed-in customer; IdentityService keeps it as one persisted value.
 */
namespace Ticketing.Mobile.Core.Services.Interface
{
    public interface IIdentityService
    {
        Data.Models.Identity Identity { get; }
        void SetIdentity(Data.Models.Identity identity);
        void UpdateIdentity(Data.Models.Identity identity);
        void Clear();
    }
}
