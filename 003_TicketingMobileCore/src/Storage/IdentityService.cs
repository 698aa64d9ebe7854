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

        public Data.Models.Identity Identity => _persistence.Get<Data.Models.Identity>(IdentityKey);

        public void SetIdentity(Data.Models.Identity identity) => _persistence.Set(IdentityKey, identity);

        /// <summary>
        /// Stores the new profile fields; the session (tokens and portal) is kept where they are not given.
        /// </summary>
        public void UpdateIdentity(Data.Models.Identity identity)
        {
            var current = Identity;
            identity.Token = identity.Token ?? current?.Token;
            identity.RefreshToken = identity.RefreshToken ?? current?.RefreshToken;
            if (identity.SelectedTeamPortalId == 0)
                identity.SelectedTeamPortalId = current?.SelectedTeamPortalId ?? 0;
            SetIdentity(identity);
        }

        public void Clear() => _persistence.Remove(IdentityKey);
    }
}
