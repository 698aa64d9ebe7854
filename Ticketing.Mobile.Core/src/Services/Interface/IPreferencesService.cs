/*
 * Reads and saves the selected team, and saves an int index, each under its own key.
 */
using Ticketing.Mobile.Common.Dto;

namespace Ticketing.Mobile.Core.Services.Interface
{
    public interface IPreferencesService
    {
        TeamDto GetSelectedTeam();
        void SetSelectedTeam(TeamDto team);
        void SetUIStartupSelectedTeam(int index);
    }
}
