/*
 * The app's server calls, each answered as a DataProcessingResult that carries success, message,
 * error type and any payload. Calls scoped to a portal take that portal's id, and StartupService
 * calls InitializeTokenProvider before the first page opens.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ticketing.Mobile.Common.Dto;
using Ticketing.Mobile.Core.Network;

namespace Ticketing.Mobile.Core.Services.Interface
{
    public interface IDataService
    {
        void InitializeTokenProvider();
        Task<DataProcessingResult<bool>> Login(IdentityDto identityDto, int portalId);
        Task<DataProcessingResult<bool>> ForgotPassword(ForgotPasswordDto passwordDto, int portalId);
        Task<DataProcessingResult<IEnumerable<TeamDto>>> GetTeamsDetails();
        Task<DataProcessingResult<IEnumerable<SoldTicketDto>>> GetActiveTickets();
        Task<DataProcessingResult<LoayltyDetailsDto>> GetLoyaltyDetails(int customerId);
        Task<DataProcessingResult<UserInfoDto>> GetUserInfo(int portalId);
        Task<DataProcessingResult<bool>> ChangePassword(ChangeUserPasswordDto userPasswordDto, int portalId);
        Task<DataProcessingResult<bool>> UpdateProfile(CustomerUpdateDto customerUpdate, int portalId);
    }
}
