/*
 * Keeps the Identity as one persisted value under a single key; setting and updating both
 * overwrite the whole record.
 */
using Ticketing.Mobile.Core.Services.Interface;

namespace Ticketing.Mobile.Core.Storage
{
    public class IdentityService : IIdentityService
    {
        const string IdentityKey = "Identity";
        readonly IPersistenceService _persistence;

        public IdentityService(IPersistenceService persistence)
        {
            _persistence = persistence;
        }

        /// <summary>
        /// Each read fetches storage again, so edits to a returned object stay unsaved until they
        /// are passed to SetIdentity.
        /// </summary>
        public Data.Models.Identity Identity => _persistence.Get<Data.Models.Identity>(IdentityKey);

        public void SetIdentity(Data.Models.Identity identity) => _persistence.Set(IdentityKey, identity);

        public void UpdateIdentity(Data.Models.Identity identity) => SetIdentity(identity);

        public void Clear() => _persistence.Remove(IdentityKey);
    }
}
