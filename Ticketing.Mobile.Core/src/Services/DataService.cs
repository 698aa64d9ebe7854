using System;
using System.Linq;
using System.Threading.Tasks;
using NeoSmart.AsyncLock;
using Ticketing.Mobile.Api;
using Ticketing.Mobile.Common.Dto;
using Ticketing.Mobile.Core.Data.Models;
using Ticketing.Mobile.Core.Exceptions;
using Ticketing.Mobile.Core.Network;
using Ticketing.Mobile.Core.Services.Interface;

namespace Ticketing.Mobile.Core.Services
{
    public class DataService : IDataService
    {
        private readonly INetworkService _network;
        private readonly IMappingService _mapping;
        private readonly ICultureService _culture;
        private readonly IPersistenceService _persistence;
        private readonly IIdentityService _identity;

        public DataService(
            INetworkService network,
            IMappingService mapping,
            ICultureService culture,
            IPersistenceService persistence,
            IIdentityService identity)
        {
            _network = network;
            _mapping = mapping;
            _culture = culture;
            _persistence = persistence;
            _identity = identity;
        }

        public void InitializeTokenProvider()
        {
            // Called once at startup so every API request reads the latest token and routes 401s
            // through the shared resolver below.
            _network.SetTokenProvider(ProvideUserToken);
            _network.SetOnUnAuthorizedResolver(ResolveUnAuthorizedRequest);
        }

        private Task<string> ProvideUserToken()
        {
            // A null identity yields a null token, so the request is sent without one.
            return Task.FromResult(_identity.Identity?.Token);
        }

        // For each UnAuthorized API Response we must try to ensure a new token (if it is possible) with a call to api/Account/RefreshToken
        // To do so, the first (UnAuthorized) request will prior line up in a queue (using AsyncLock) and there will be see if there a _unAuthorizedRequestResolvingTaskSource set.
        // Then for that first UnAuthorized request we're setting the task source and using it for future requests until unAuthorizedRequestResolved is marked as complete. 
        // All other other UnAuthorized Requests will also line up in the lock queue, but this time they will be checking (synchronized) if there is an in progress unAuthorizedRequestResolvingInProgress resolution.
        // If there is- the process will add itself to the top of awaits - allowing them to be ordered in FIFO, 
        private TaskCompletionSource<bool> _unAuthorizedRequestResolvingTaskSource;
        private AsyncLock _unAuthorizedRequestResolvingLock = new AsyncLock();

        // Future Requests will check if there is an in progress !FIRST! UnAuthorized request Resolution.
        // To do so, first will aquire (and release) a lock and then check if the _unAuthorizedRequestResolvingTaskSource is set.
        // If set, that means that the FIRST UnAuthorizedRequest is calling api/Account/RefreshToken and software must wait for that process to finish.
        private async Task<bool> ResolveUnAuthorizedRequest(string url)
        {
            // if above one is set then (set inside the lock) we must line up for the result
            var taskSource = _unAuthorizedRequestResolvingTaskSource;
            if (taskSource != null)
            {
                return await taskSource.Task;
            }

            TaskCompletionSource<bool> existingTaskSource = null;

            // Aquire a lock to smoothly pass incoming unAuthorized requests.
            // In case this flow is hit by many requests before 
            // receiving the response- we'll set the new function response resolver and all incoming unAuthorized requests will line up and await for it as a FIFO.
            using (await _unAuthorizedRequestResolvingLock.LockAsync())
            {
                if (_unAuthorizedRequestResolvingTaskSource == null)
                {
                    _unAuthorizedRequestResolvingTaskSource = new TaskCompletionSource<bool>();
                }
                else
                {
                    existingTaskSource = _unAuthorizedRequestResolvingTaskSource;
                }
            }

            if (existingTaskSource != null)
            {
                return await existingTaskSource.Task;
            }

            // From here only the caller that created the task source runs the refresh.
            var user = _identity.Identity;

            // Ensure token needs to be refreshed if the token exists
            if (!string.IsNullOrEmpty(user?.RefreshToken))
            {
                // Concurrent 401 callers share this single refresh call instead of each hitting
                // api/Account/RefreshToken.
                var isRefreshed = await EnsureTokenRefreshed();

                if (isRefreshed)
                {
                    // Post result to waiters: else section
                    _unAuthorizedRequestResolvingTaskSource.SetResult(true);
                    // Nullify current resolver so that a new unAuthorizedRequest can be made
                    // note: nullify before returning the result
                    _unAuthorizedRequestResolvingTaskSource = null;
                    return true;
                }
            }

            // Post result to waiters: || attempt to refresh the token with api/Account/RefreshToken failed.
            _unAuthorizedRequestResolvingTaskSource.SetResult(false);
            // Nullify current resolver so that a new unAuthorizedRequest can be made. (See above attempt to refresh)
            // note: nullify before returning the result
            _unAuthorizedRequestResolvingTaskSource = null;

            // A failed or impossible refresh still throws after waiters got false, so only the
            // first caller sees the exception.
            throw new UnothorizedException();
        }

        /// <summary>
        /// Returns false on any failure, including exceptions, so the caller treats it as not
        /// authorized rather than crashing.
        /// </summary>
        private async Task<bool> EnsureTokenRefreshed()
        {
            var refreshToken = _identity.Identity?.RefreshToken;
            if (!string.IsNullOrWhiteSpace(refreshToken))
            {
                var requestDto = new RefreshTokenDto
                {
                    RefreshToken = refreshToken
                };

                try
                {
                    // Make a call to api/Account/RefreshToken
                    var result = await _network.ProcessApi(api => api.RequestTokenRefresh(requestDto));

                    if (result != null)
                    {
                        var user = _identity.Identity;

                        // Both tokens are replaced together, since the old refresh token may no
                        // longer be accepted once used.
                        user.Token = result.Content.Data.Token;
                        user.RefreshToken = result.Content.Data.RefreshToken;

                        _identity.SetIdentity(user);
                        return true;
                    }
                }
                catch (Exception)
                {

                }
            }

            return false;
        }

        /// <summary>
        /// Identity is stored whenever response data exists, even if the status code reports
        /// failure; Succeeded follows the status code.
        /// </summary>
        public async Task<DataProcessingResult<bool>> Login(IdentityDto identityDto, int portalId)
        {
            var result = await _network.ProcessApi(api => api.Login(identityDto, portalId));

            var succeded = false;

            if (result?.Content?.Data != null)
            {
                var user = new Identity
                {
                    Token = result.Content.Data.Token,
                    RefreshToken = result.Content.Data.RefreshToken,
                    SelectedTeamPortalId = portalId,
                    Email = identityDto.Email
                };
                _identity.SetIdentity(user);
                succeded = result.IsSuccessStatusCode;
            }

            return new DataProcessingResult<bool>
            {
                Succeeded = succeded,
                ErrorMessage = result?.Content?.ErrorMessage
            };
        }

        public async Task<DataProcessingResult<bool>> ForgotPassword(ForgotPasswordDto passwordDto, int portalId)
        {
            var result = await _network.ProcessApi(api => api.ForgotPassword(passwordDto, portalId));

            return new DataProcessingResult<bool>
            {
                Succeeded = result?.IsSuccessStatusCode == true
            };
        }

        public async Task<DataProcessingResult<System.Collections.Generic.IEnumerable<Common.Dto.TeamDto>>> GetTeamsDetails()
        {
            var result = await _network.ProcessApi(api => api.GetTeamsDetails());

            return new DataProcessingResult<System.Collections.Generic.IEnumerable<Common.Dto.TeamDto>>
            {
                Succeeded = result?.IsSuccessStatusCode == true,
                Result = result?.Content?.Data
            };
        }

        public async Task<DataProcessingResult<System.Collections.Generic.IEnumerable<SoldTicketDto>>> GetActiveTickets()
        {
            var result = await _network.ProcessApi(api => api.GetActiveTickets());

            return new DataProcessingResult<System.Collections.Generic.IEnumerable<SoldTicketDto>>
            {
                Succeeded = result?.IsSuccessStatusCode == true,
                Result = result?.Content?.Data
            };
        }

        /// <summary>
        /// Only the first loyalty entry is returned; an empty list gives an unsuccessful result.
        /// </summary>
        public async Task<DataProcessingResult<Common.Dto.LoayltyDetailsDto>> GetLoyaltyDetails(int customerId)
        {
            var res = await _network.ProcessApi(api => api.LoyatyDetails(customerId));

            if (res?.Data?.Any() == true)
            {
                return new DataProcessingResult<Common.Dto.LoayltyDetailsDto>
                {
                    Succeeded = true,
                    Result = res.Data.First()
                };
            }

            return new DataProcessingResult<Common.Dto.LoayltyDetailsDto>
            {
                Succeeded = false
            };
        }

        /// <summary>
        /// portalId is not sent; the server identifies the user from the token.
        /// </summary>
        public async Task<DataProcessingResult<UserInfoDto>> GetUserInfo(int portalId)
        {
            var res = await _network.ProcessApi(api => api.GetUserDetails());

            if (res?.Content?.Data != null)
            {
                var existingIdentity = _identity.Identity;
                // The customer id from the profile is kept on the identity so later calls such as
                // loyalty lookup can use it.
                existingIdentity.Id = res.Content.Data.CustomerId;
                _identity.UpdateIdentity(existingIdentity);
            }

            return new DataProcessingResult<UserInfoDto>
            {
                Succeeded = res?.IsSuccessStatusCode == true,
                Result = res?.Content?.Data
            };

        }

        public async Task<DataProcessingResult<bool>> ChangePassword(ChangeUserPasswordDto userPasswordDto, int portalId)
        {
            var result = await _network.ProcessApi(api => api.ChangePassword(userPasswordDto, portalId));

            return new DataProcessingResult<bool>
            {
                Succeeded = result?.IsSuccessStatusCode == true
            };
        }

        public async Task<DataProcessingResult<bool>> UpdateProfile(CustomerUpdateDto customerUpdate, int portalId)
        {
            var res = await _network.ProcessApi(api => api.UpdateProfile(customerUpdate, portalId));

            return new DataProcessingResult<bool>
            {
                Succeeded = res?.IsSuccessStatusCode == true && res.Content?.IsSuccess != false,
                Result = res?.Content?.Data != null
            };
        }
    }
}
