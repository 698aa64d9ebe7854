/*
 * Implements IApi by turning each call into an HTTP request through Refit's request builder and
 * the HttpClient given to the constructor. Every method follows the same three steps. It packs its
 * arguments into an object array in parameter order, then asks the builder for a request function
 * keyed by the IApi method name and its parameter types. Finally it invokes that function with the
 * client and casts the returned object to the task type that IApi declares. The builder and client
 * are set once at construction and never changed, so the calls do not depend on one another's
 * order. Each IApi method has two bodies with identical logic: a public one and an explicit
 * interface one.
 */
namespace Refit.Implementation {
    using System;
    using System.Net.Http;
    using System.Threading.Tasks;
    
    
    /// <inheritdoc />
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::Ticketing.Mobile.ApiRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude=true)]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal static class Generated {
        
        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::Ticketing.Mobile.ApiRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private class TicketingMobileApiIApi : Ticketing.Mobile.Api.IApi {
            
            /// <summary>
            /// Supplies the request function for every call below. The name string and type array
            /// passed to it must match an IApi method exactly, because the lookup goes by those
            /// values and not by which method makes the call.
            /// </summary>
            private readonly global::Refit.IRequestBuilder requestBuilder;
            
            /// <summary>
            /// Passed unchanged to every request function, so its base address and any handlers it
            /// carries apply to all the relative paths declared in IApi, such as
            /// "/Identity/customer/login".
            /// </summary>
            public System.Net.Http.HttpClient Client { get; }
            
            /// <inheritdoc />
            public TicketingMobileApiIApi(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                // Neither value is checked for null, so a missing client or builder is not
                // reported until a method below runs.
                this.Client = client;
                this.requestBuilder = requestBuilder;
            }
            
            /// <inheritdoc />
            public System.Threading.Tasks.Task ApiEndPoint(int _id)
            {
                // The int is boxed into the object array. The array's order must match the
                // parameter order of IApi.ApiEndPoint, because the request function reads its
                // arguments by position.
                var arguments = new object[] { _id };
                // The single typeof(int) selects the ApiEndPoint that takes one int; a same-named
                // method with other parameters would need its own type list.
                var func = requestBuilder.BuildRestResultFuncForMethod("ApiEndPoint", new global::System.Type[] { typeof(int) } );
                // The plain Task carries no decoded body, so callers learn only whether the
                // request completed or faulted.
                return (System.Threading.Tasks.Task)func(Client, arguments);
            }
            
            /// <inheritdoc />
            public System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::Ticketing.Mobile.Common.Dto.AuthTokenDto>>> Login(global::Ticketing.Mobile.Common.Dto.IdentityDto identity, int portalId)
            {
                // identity comes first and portalId second, matching the body-then-header order in
                // IApi.Login. Swapping them would hand the DTO to the header slot and the int to
                // the body.
                var arguments = new object[] { identity, portalId };
                var func = requestBuilder.BuildRestResultFuncForMethod("Login", new global::System.Type[] { typeof(global::Ticketing.Mobile.Common.Dto.IdentityDto), typeof(int) } );
                // Wrapping the result in ApiResponse means a non-success status code is reported
                // on the returned object rather than thrown, so callers must check it before
                // reading the token.
                return (System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::Ticketing.Mobile.Common.Dto.AuthTokenDto>>>)func(Client, arguments);
            }
            
            /// <inheritdoc />
            public System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.BaseResponse>> ForgotPassword(global::Ticketing.Mobile.Common.Dto.ForgotPasswordDto passwordDto, int portalId)
            {
                // Same packing as Login: the DTO for the body, then the portal id for the PortalId
                // header.
                var arguments = new object[] { passwordDto, portalId };
                var func = requestBuilder.BuildRestResultFuncForMethod("ForgotPassword", new global::System.Type[] { typeof(global::Ticketing.Mobile.Common.Dto.ForgotPasswordDto), typeof(int) } );
                // Unlike Login, the content type here is BaseResponse directly, with no
                // GenericData wrapper.
                return (System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.BaseResponse>>)func(Client, arguments);
            }
            
            /// <inheritdoc />
            public System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::Ticketing.Mobile.Common.Dto.AuthTokenDto>>> RequestTokenRefresh(global::Ticketing.Mobile.Common.Dto.RefreshTokenDto data)
            {
                // A single-element array: the refresh DTO is the only input, and no PortalId
                // header is sent for this call.
                var arguments = new object[] { data };
                var func = requestBuilder.BuildRestResultFuncForMethod("RequestTokenRefresh", new global::System.Type[] { typeof(global::Ticketing.Mobile.Common.Dto.RefreshTokenDto) } );
                return (System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::Ticketing.Mobile.Common.Dto.AuthTokenDto>>>)func(Client, arguments);
            }
            
            /// <inheritdoc />
            public System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::Ticketing.Mobile.Common.Dto.UserInfoDto>>> GetUserDetails()
            {
                // An empty arguments array paired with an empty type array; the lookup still needs
                // the empty type list to identify the parameterless GetUserDetails.
                var arguments = new object[] {  };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetUserDetails", new global::System.Type[] {  } );
                return (System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::Ticketing.Mobile.Common.Dto.UserInfoDto>>>)func(Client, arguments);
            }
            
            /// <inheritdoc />
            public System.Threading.Tasks.Task<global::Ticketing.Mobile.Common.Dto.GenericListData<global::Ticketing.Mobile.Common.Dto.LoayltyDetailsDto>> LoyatyDetails(int customerId)
            {
                // customerId has no attribute in IApi and no placeholder in the path, so Refit
                // sends it as a query-string value named customerId.
                var arguments = new object[] { customerId };
                var func = requestBuilder.BuildRestResultFuncForMethod("LoyatyDetails", new global::System.Type[] { typeof(int) } );
                // The content type is returned directly instead of inside ApiResponse, so a
                // non-success status surfaces as an exception from the awaited task, not as a
                // response object.
                return (System.Threading.Tasks.Task<global::Ticketing.Mobile.Common.Dto.GenericListData<global::Ticketing.Mobile.Common.Dto.LoayltyDetailsDto>>)func(Client, arguments);
            }
            
            /// <inheritdoc />
            public System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::System.Collections.Generic.IEnumerable<global::Ticketing.Mobile.Common.Dto.TeamDto>>>> GetTeamsDetails()
            {
                // No arguments, like GetUserDetails; the content is a sequence of TeamDto inside
                // GenericData.
                var arguments = new object[] {  };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamsDetails", new global::System.Type[] {  } );
                return (System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::System.Collections.Generic.IEnumerable<global::Ticketing.Mobile.Common.Dto.TeamDto>>>>)func(Client, arguments);
            }
            
            /// <inheritdoc />
            public System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::System.Collections.Generic.IEnumerable<global::Ticketing.Mobile.Common.Dto.SoldTicketDto>>>> GetActiveTickets()
            {
                var arguments = new object[] {  };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetActiveTickets", new global::System.Type[] {  } );
                return (System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::System.Collections.Generic.IEnumerable<global::Ticketing.Mobile.Common.Dto.SoldTicketDto>>>>)func(Client, arguments);
            }
            
            /// <inheritdoc />
            public System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::Ticketing.Mobile.Common.Dto.BaseResponse>>> ChangePassword(global::Ticketing.Mobile.Common.Dto.ChangeUserPasswordDto userPasswordDto, int portalId)
            {
                // ChangePassword and UpdateProfile pack the same DTO-then-portal-id pair as Login;
                // only the DTO type and the lookup name differ.
                var arguments = new object[] { userPasswordDto, portalId };
                var func = requestBuilder.BuildRestResultFuncForMethod("ChangePassword", new global::System.Type[] { typeof(global::Ticketing.Mobile.Common.Dto.ChangeUserPasswordDto), typeof(int) } );
                // The nested GenericData<BaseResponse> differs from ForgotPassword's bare
                // BaseResponse. The cast must follow the IApi return type exactly, or it throws
                // InvalidCastException at run time.
                return (System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::Ticketing.Mobile.Common.Dto.BaseResponse>>>)func(Client, arguments);
            }
            
            /// <inheritdoc />
            public System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::Ticketing.Mobile.Common.Dto.BaseResponse>>> UpdateProfile(global::Ticketing.Mobile.Common.Dto.CustomerUpdateDto customerUpdate, int portalId)
            {
                var arguments = new object[] { customerUpdate, portalId };
                var func = requestBuilder.BuildRestResultFuncForMethod("UpdateProfile", new global::System.Type[] { typeof(global::Ticketing.Mobile.Common.Dto.CustomerUpdateDto), typeof(int) } );
                return (System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::Ticketing.Mobile.Common.Dto.BaseResponse>>>)func(Client, arguments);
            }
            
            /// <inheritdoc />
            System.Threading.Tasks.Task global::Ticketing.Mobile.Api.IApi.ApiEndPoint(int _id)
            {
                // Explicit interface implementation: a call made through an IApi reference runs
                // this body, not the public ApiEndPoint above. When both exist, C# maps the
                // interface member to the explicit one.
                var arguments = new object[] { _id };
                var func = requestBuilder.BuildRestResultFuncForMethod("ApiEndPoint", new global::System.Type[] { typeof(int) } );
                return (System.Threading.Tasks.Task)func(Client, arguments);
            }
            
            /// <inheritdoc />
            System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::Ticketing.Mobile.Common.Dto.AuthTokenDto>>> global::Ticketing.Mobile.Api.IApi.Login(global::Ticketing.Mobile.Common.Dto.IdentityDto identity, int portalId)
            {
                // Code outside Generated cannot name the private class, so it reaches Login
                // through IApi and lands in this body. A change made only to the public Login
                // above would not affect such callers.
                var arguments = new object[] { identity, portalId };
                var func = requestBuilder.BuildRestResultFuncForMethod("Login", new global::System.Type[] { typeof(global::Ticketing.Mobile.Common.Dto.IdentityDto), typeof(int) } );
                return (System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::Ticketing.Mobile.Common.Dto.AuthTokenDto>>>)func(Client, arguments);
            }
            
            /// <inheritdoc />
            System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.BaseResponse>> global::Ticketing.Mobile.Api.IApi.ForgotPassword(global::Ticketing.Mobile.Common.Dto.ForgotPasswordDto passwordDto, int portalId)
            {
                // Mirrors the public ForgotPassword. The two bodies must keep the same name
                // string, type list and cast, or calls through IApi and calls on the class would
                // send different requests.
                var arguments = new object[] { passwordDto, portalId };
                var func = requestBuilder.BuildRestResultFuncForMethod("ForgotPassword", new global::System.Type[] { typeof(global::Ticketing.Mobile.Common.Dto.ForgotPasswordDto), typeof(int) } );
                return (System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.BaseResponse>>)func(Client, arguments);
            }
            
            /// <inheritdoc />
            System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::Ticketing.Mobile.Common.Dto.AuthTokenDto>>> global::Ticketing.Mobile.Api.IApi.RequestTokenRefresh(global::Ticketing.Mobile.Common.Dto.RefreshTokenDto data)
            {
                // Only the DTO is sent, but the interface-level Authorization header still applies
                // to this request as it does to every IApi method.
                var arguments = new object[] { data };
                var func = requestBuilder.BuildRestResultFuncForMethod("RequestTokenRefresh", new global::System.Type[] { typeof(global::Ticketing.Mobile.Common.Dto.RefreshTokenDto) } );
                return (System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::Ticketing.Mobile.Common.Dto.AuthTokenDto>>>)func(Client, arguments);
            }
            
            /// <inheritdoc />
            System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::Ticketing.Mobile.Common.Dto.UserInfoDto>>> global::Ticketing.Mobile.Api.IApi.GetUserDetails()
            {
                // Same empty-array lookup as the public GetUserDetails; any change to the content
                // type in IApi must be repeated in both casts.
                var arguments = new object[] {  };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetUserDetails", new global::System.Type[] {  } );
                return (System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::Ticketing.Mobile.Common.Dto.UserInfoDto>>>)func(Client, arguments);
            }
            
            /// <inheritdoc />
            System.Threading.Tasks.Task<global::Ticketing.Mobile.Common.Dto.GenericListData<global::Ticketing.Mobile.Common.Dto.LoayltyDetailsDto>> global::Ticketing.Mobile.Api.IApi.LoyatyDetails(int customerId)
            {
                // customerId goes to the query string here as well, and the unwrapped task type
                // again means HTTP errors arrive as exceptions.
                var arguments = new object[] { customerId };
                var func = requestBuilder.BuildRestResultFuncForMethod("LoyatyDetails", new global::System.Type[] { typeof(int) } );
                return (System.Threading.Tasks.Task<global::Ticketing.Mobile.Common.Dto.GenericListData<global::Ticketing.Mobile.Common.Dto.LoayltyDetailsDto>>)func(Client, arguments);
            }
            
            /// <inheritdoc />
            System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::System.Collections.Generic.IEnumerable<global::Ticketing.Mobile.Common.Dto.TeamDto>>>> global::Ticketing.Mobile.Api.IApi.GetTeamsDetails()
            {
                var arguments = new object[] {  };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamsDetails", new global::System.Type[] {  } );
                return (System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::System.Collections.Generic.IEnumerable<global::Ticketing.Mobile.Common.Dto.TeamDto>>>>)func(Client, arguments);
            }
            
            /// <inheritdoc />
            System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::System.Collections.Generic.IEnumerable<global::Ticketing.Mobile.Common.Dto.SoldTicketDto>>>> global::Ticketing.Mobile.Api.IApi.GetActiveTickets()
            {
                var arguments = new object[] {  };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetActiveTickets", new global::System.Type[] {  } );
                return (System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::System.Collections.Generic.IEnumerable<global::Ticketing.Mobile.Common.Dto.SoldTicketDto>>>>)func(Client, arguments);
            }
            
            /// <inheritdoc />
            System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::Ticketing.Mobile.Common.Dto.BaseResponse>>> global::Ticketing.Mobile.Api.IApi.ChangePassword(global::Ticketing.Mobile.Common.Dto.ChangeUserPasswordDto userPasswordDto, int portalId)
            {
                // The HTTP verb comes from the attribute on the IApi method, not from anything in
                // this body; ChangePassword is sent as POST.
                var arguments = new object[] { userPasswordDto, portalId };
                var func = requestBuilder.BuildRestResultFuncForMethod("ChangePassword", new global::System.Type[] { typeof(global::Ticketing.Mobile.Common.Dto.ChangeUserPasswordDto), typeof(int) } );
                return (System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::Ticketing.Mobile.Common.Dto.BaseResponse>>>)func(Client, arguments);
            }
            
            /// <inheritdoc />
            System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::Ticketing.Mobile.Common.Dto.BaseResponse>>> global::Ticketing.Mobile.Api.IApi.UpdateProfile(global::Ticketing.Mobile.Common.Dto.CustomerUpdateDto customerUpdate, int portalId)
            {
                // UpdateProfile is sent as PATCH, unlike the other DTO-carrying calls, which use
                // POST; that difference lives only in IApi.
                var arguments = new object[] { customerUpdate, portalId };
                var func = requestBuilder.BuildRestResultFuncForMethod("UpdateProfile", new global::System.Type[] { typeof(global::Ticketing.Mobile.Common.Dto.CustomerUpdateDto), typeof(int) } );
                return (System.Threading.Tasks.Task<global::Refit.ApiResponse<global::Ticketing.Mobile.Common.Dto.GenericData<global::Ticketing.Mobile.Common.Dto.BaseResponse>>>)func(Client, arguments);
            }
        }
    }
}
