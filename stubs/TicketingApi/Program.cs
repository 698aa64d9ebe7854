// Stand-in for the ticketing API server (not served here): every route of IApi, from a JSON data file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Ticketing.Mobile.Common.Dto;

namespace TicketingApi
{
    public class Customer : CustomerUpdateDto
    {
        public int PortalId { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public LoayltyDetailsDto Loyalty { get; set; }
        public List<SoldTicketDto> Tickets { get; set; } = new List<SoldTicketDto>();
    }

    public class ApiData
    {
        public List<TeamDto> Teams { get; set; } = new List<TeamDto>();
        public List<Customer> Customers { get; set; } = new List<Customer>();
    }

    public class ApiServer
    {
        readonly ApiData _data;
        readonly TimeSpan _tokenLifetime;
        readonly object _sync = new object();
        readonly Dictionary<string, (Customer Customer, DateTime Expires)> _accessTokens = new Dictionary<string, (Customer, DateTime)>();
        readonly Dictionary<string, Customer> _refreshTokens = new Dictionary<string, Customer>();

        public ApiServer(ApiData data, TimeSpan tokenLifetime)
        {
            _data = data;
            _tokenLifetime = tokenLifetime;
        }

        public static int Main(string[] args)
        {
            string Arg(string name, string fallback)
            {
                var i = Array.IndexOf(args, name);
                return i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
            }
            var url = Arg("--urls", "http://127.0.0.1:5080/Ticketing");
            var data = JsonConvert.DeserializeObject<ApiData>(File.ReadAllText(Arg("--data", Path.Combine(AppContext.BaseDirectory, "sample-data.json"))));
            var app = new ApiServer(data, TimeSpan.FromSeconds(int.Parse(Arg("--token-seconds", "3600")))).Build(url);
            app.Run();
            return 0;
        }

        /// <summary>
        /// Builds the server on url; the routes live under the url's path.
        /// </summary>
        public WebApplication Build(string url)
        {
            var uri = new Uri(url);
            var builder = WebApplication.CreateBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls($"{uri.Scheme}://{uri.Host}:{uri.Port}");
            var app = builder.Build();
            var api = app.MapGroup(uri.AbsolutePath.TrimEnd('/'));

            api.MapPost("/Identity/customer/login", async ctx =>
            {
                var dto = await Body<IdentityDto>(ctx);
                var customer = _data.Customers.FirstOrDefault(x => string.Equals(x.Email, dto?.Email, StringComparison.OrdinalIgnoreCase)
                    && x.Password == dto.Password && x.PortalId.ToString() == ctx.Request.Headers["PortalId"]);
                if (customer == null)
                    await Fail(ctx, 400, "Login or password invalid");
                else
                    await Send(ctx, 200, Envelope(IssueTokens(customer)));
            });
            api.MapPost("/Identity/customer/refresh", async ctx =>
            {
                var dto = await Body<RefreshTokenDto>(ctx);
                Customer customer;
                lock (_sync)
                {
                    if (dto?.RefreshToken == null || !_refreshTokens.Remove(dto.RefreshToken, out customer))
                        customer = null;
                }
                if (customer == null)
                    await Fail(ctx, 400, "Unknown refresh token");
                else
                    await Send(ctx, 200, Envelope(IssueTokens(customer)));
            });
            api.MapPost("/Identity/customer/forgotPassword", async ctx =>
            {
                var dto = await Body<ForgotPasswordDto>(ctx);
                if (_data.Customers.Any(x => string.Equals(x.Email, dto?.Email, StringComparison.OrdinalIgnoreCase)))
                    await Send(ctx, 200, new BaseResponse { StatusCode = 200, IsSuccess = true });
                else
                    await Fail(ctx, 400, "Unknown email");
            });
            api.MapGet("/Teams/GetTeamsDetails", ctx => Send(ctx, 200, Envelope<IEnumerable<TeamDto>>(_data.Teams)));
            api.MapGet("/IdentityManagement/customer/getProfile", ctx => Authorized(ctx, c =>
                Send(ctx, 200, Envelope(new UserInfoDto { CustomerId = c.CustomerId }))));
            api.MapGet("/Purchases/getActivePurchases", ctx => Authorized(ctx, c =>
                Send(ctx, 200, Envelope<IEnumerable<SoldTicketDto>>(c.Tickets))));
            api.MapGet("/customerLoyalty/GetCustomerLoyaltyData", ctx => Authorized(ctx, c =>
                ctx.Request.Query["customerId"] != c.CustomerId.ToString()
                    ? Fail(ctx, 403, "Not your loyalty data")
                    : Send(ctx, 200, new GenericListData<LoayltyDetailsDto> { Data = c.Loyalty == null ? new LoayltyDetailsDto[0] : new[] { c.Loyalty }, StatusCode = 200, IsSuccess = true })));
            api.MapPost("/Identity/customer/changePassword", ctx => Authorized(ctx, async c =>
            {
                var dto = await Body<ChangeUserPasswordDto>(ctx);
                if (dto == null || dto.OldPassword != c.Password || string.IsNullOrEmpty(dto.NewPassword))
                {
                    await Fail(ctx, 400, "Old password is wrong");
                    return;
                }
                c.Password = dto.NewPassword;
                await Send(ctx, 200, Envelope(new BaseResponse { StatusCode = 200, IsSuccess = true }));
            }));
            api.MapMethods("/IdentityManagement/customer/updateProfile", new[] { "PATCH" }, ctx => Authorized(ctx, async c =>
            {
                var dto = await Body<CustomerUpdateDto>(ctx);
                if (dto == null || dto.CustomerId != c.CustomerId || ctx.Request.Headers["PortalId"] != c.PortalId.ToString())
                {
                    await Fail(ctx, 400, "Profile update refused");
                    return;
                }
                JsonConvert.PopulateObject(JsonConvert.SerializeObject(dto), c);
                await Send(ctx, 200, Envelope(new BaseResponse { StatusCode = 200, IsSuccess = true }));
            }));
            return app;
        }

        AuthTokenDto IssueTokens(Customer customer)
        {
            var tokens = new AuthTokenDto
            {
                Token = NewToken(),
                RefreshToken = NewToken(),
                AccessTokenExpiration = DateTime.UtcNow + _tokenLifetime
            };
            lock (_sync)
            {
                _accessTokens[tokens.Token] = (customer, tokens.AccessTokenExpiration);
                _refreshTokens[tokens.RefreshToken] = customer;
            }
            return tokens;
        }

        static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(24));

        Task Authorized(HttpContext ctx, Func<Customer, Task> handle)
        {
            var header = ctx.Request.Headers.Authorization.ToString();
            var token = header.StartsWith("Bearer ") ? header.Substring(7).Trim() : null;
            (Customer Customer, DateTime Expires) entry = default;
            lock (_sync)
            {
                if (token == null || !_accessTokens.TryGetValue(token, out entry) || entry.Expires <= DateTime.UtcNow)
                    entry = default;
            }
            return entry.Customer == null ? Fail(ctx, 401, "Unauthorized") : handle(entry.Customer);
        }

        static GenericData<T> Envelope<T>(T data) => new GenericData<T> { Data = data, StatusCode = 200, IsSuccess = true };

        static async Task<T> Body<T>(HttpContext ctx)
        {
            using var reader = new StreamReader(ctx.Request.Body);
            return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync());
        }

        static Task Fail(HttpContext ctx, int status, string message) =>
            Send(ctx, status, new GenericData<object> { StatusCode = status, IsSuccess = false, ErrorMessage = message });

        static Task Send(HttpContext ctx, int status, object body)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            return ctx.Response.WriteAsync(JsonConvert.SerializeObject(body));
        }
    }
}
