/*
 * Runs typed API calls; NetworkService consults the token source and the 401 resolver set here on
 * each request.
 */
using System;
using System.Threading.Tasks;
using Ticketing.Mobile.Api;

namespace Ticketing.Mobile.Core.Services.Interface
{
    public interface INetworkService
    {
        Task<T> ProcessApi<T>(Func<IApi, Task<T>> call);
        void SetTokenProvider(Func<Task<string>> tokenProvider);
        void SetOnUnAuthorizedResolver(Func<string, Task<bool>> resolver);
    }
}
