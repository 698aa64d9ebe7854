/*
 * Declares the ticketing service's HTTP endpoints as an interface that Refit turns into requests.
 * Each attribute gives the verb and relative path, [Body] parameters are serialized into the
 * request body, and [Header] parameters become headers. The interface-level Headers attribute adds
 * an Authorization header to every method, naming only the Bearer scheme.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using Ticketing.Mobile.Common.Dto;

namespace Ticketing.Mobile.Api
{
    /// <summary>
    /// Use this interface to set up calls to API endpoints.
    /// https://github.com/reactiveui/refit
    /// </summary>
    [Headers("Authorization: Bearer")]
    public interface IApi
    {
        /// <summary>
        /// AliasAs maps _id to the {id} segment, so ApiEndPoint(42) requests "/42".
        /// </summary>
        [Get("/{id}")]
        Task ApiEndPoint([AliasAs("id")] int _id);

        [Post("/Identity/customer/login")]
        [Headers("Obscure: true")]
        Task<ApiResponse<GenericData<AuthTokenDto>>> Login([Body] IdentityDto identity, [Header("PortalId")] int portalId);
        
        [Post("/Identity/customer/forgotPassword")]
        Task<ApiResponse<BaseResponse>> ForgotPassword([Body] ForgotPasswordDto passwordDto, [Header("PortalId")] int portalId);

        [Post("/Identity/customer/refresh")]
        Task<ApiResponse<GenericData<AuthTokenDto>>> RequestTokenRefresh([Body] RefreshTokenDto data);
        
        [Get("/IdentityManagement/customer/getProfile")]
        Task<ApiResponse<GenericData<UserInfoDto>>> GetUserDetails();


        /// <summary>
        /// With no attribute and no path placeholder, customerId is added as a query string;
        /// LoyatyDetails(7) requests "/customerLoyalty/GetCustomerLoyaltyData?customerId=7".
        /// </summary>
        [Get("/customerLoyalty/GetCustomerLoyaltyData")] 
        Task<GenericListData<LoayltyDetailsDto>> LoyatyDetails(int customerId);

        [Get("/Teams/GetTeamsDetails")]
        Task<ApiResponse<GenericData<IEnumerable<TeamDto>>>> GetTeamsDetails();
        
        [Get("/Purchases/getActivePurchases")]
        Task<ApiResponse<GenericData<IEnumerable<SoldTicketDto>>>> GetActiveTickets();

        [Post("/Identity/customer/changePassword")] 
        Task<ApiResponse<GenericData<BaseResponse>>> ChangePassword([Body] ChangeUserPasswordDto userPasswordDto, [Header("PortalId")] int portalId);
        [Patch("/IdentityManagement/customer/updateProfile")]
        Task<ApiResponse<GenericData<BaseResponse>>> UpdateProfile([Body] CustomerUpdateDto customerUpdate,[Header("PortalId")] int portalId);
    }
}
