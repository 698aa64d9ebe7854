/*
 * Saves the selected team and an int index under two fixed keys in persistence; only the team has
 * a reader.
 */
using Ticketing.Mobile.Common.Dto;
using Ticketing.Mobile.Core.Services.Interface;

namespace Ticketing.Mobile.Core.Storage
{
    public class PreferencesService : IPreferencesService
    {
        const string SelectedTeamKey = "SelectedTeam";
        const string UIStartupSelectedTeamKey = "UIStartupSelectedTeam";
        readonly IPersistenceService _persistence;

        public PreferencesService(IPersistenceService persistence)
        {
            _persistence = persistence;
        }

        /// <summary>
        /// Gives null before any team is saved, since PersistenceService returns default for a
        /// missing key.
        /// </summary>
        public TeamDto GetSelectedTeam() => _persistence.Get<TeamDto>(SelectedTeamKey);

        public void SetSelectedTeam(TeamDto team) => _persistence.Set(SelectedTeamKey, team);

        public void SetUIStartupSelectedTeam(int index) => _persistence.Set(UIStartupSelectedTeamKey, index);
    }
}
