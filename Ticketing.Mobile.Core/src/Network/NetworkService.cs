using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Refit;
using Ticketing.Mobile.Api;
using Ticketing.Mobile.Core.Exceptions;
using Ticketing.Mobile.Core.Services.Interface;
using Ticketing.Mobile.Core.Settings;

namespace Ticketing.Mobile.Core.Network
{
    public class NetworkService : INetworkService
    {
        private readonly IApi _api;
        private Func<Task<string>> _tokenProvider;
        private Func<string, Task<bool>> _onUnAuthorizedResolver;

        public NetworkService()
        {
            // TICKETING_API_URL points the app at another server, such as one on this machine.
            var baseUrl = Environment.GetEnvironmentVariable("TICKETING_API_URL") ?? AppSettings.BaseUrl;
            var client = new HttpClient(new AuthorizingHandler(this) { InnerHandler = new HttpClientHandler() })
            {
                BaseAddress = new Uri(baseUrl)
            };
            _api = RestService.For<IApi>(client, new RefitSettings(new NewtonsoftJsonContentSerializer()));
        }

        public void SetTokenProvider(Func<Task<string>> tokenProvider) => _tokenProvider = tokenProvider;

        public void SetOnUnAuthorizedResolver(Func<string, Task<bool>> resolver) => _onUnAuthorizedResolver = resolver;

        public async Task<T> ProcessApi<T>(Func<IApi, Task<T>> call)
        {
            try
            {
                var result = await call(_api);
                // Refit hands back a request that could not be sent (no connection, a refused refresh)
                // inside the response; it is raised here instead.
                if (result is IApiResponse { Error: ApiRequestException { InnerException: Exception inner } })
                    ExceptionDispatchInfo.Capture(inner).Throw();
                return result;
            }
            catch (HttpRequestException e)
            {
                throw new NetworkConnectionException(e.Message, e);
            }
        }

        /// <summary>
        /// Puts the current token into the bearer header; a 401 goes to the resolver and, where it
        /// answers true, the request is sent once more with the new token. The refresh call's own 401
        /// goes back as it is, since the resolver would wait on that very refresh.
        /// </summary>
        private class AuthorizingHandler : DelegatingHandler
        {
            private readonly NetworkService _network;

            public AuthorizingHandler(NetworkService network)
            {
                _network = network;
            }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var body = request.Content == null ? null : await request.Content.ReadAsByteArrayAsync(cancellationToken);
                var response = await SendAuthorized(request, cancellationToken);
                if (response.StatusCode != HttpStatusCode.Unauthorized
                    || request.RequestUri.AbsolutePath.EndsWith("/refresh")
                    || _network._onUnAuthorizedResolver == null
                    || !await _network._onUnAuthorizedResolver(request.RequestUri.ToString()))
                    return response;

                var retry = new HttpRequestMessage(request.Method, request.RequestUri);
                foreach (var header in request.Headers)
                    retry.Headers.TryAddWithoutValidation(header.Key, header.Value);
                if (body != null)
                {
                    retry.Content = new ByteArrayContent(body);
                    foreach (var header in request.Content.Headers)
                        retry.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                return await SendAuthorized(retry, cancellationToken);
            }

            private async Task<HttpResponseMessage> SendAuthorized(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var token = _network._tokenProvider == null ? null : await _network._tokenProvider();
                request.Headers.Authorization = string.IsNullOrEmpty(token) ? null : new AuthenticationHeaderValue("Bearer", token);
                return await base.SendAsync(request, cancellationToken);
            }
        }
    }
}
