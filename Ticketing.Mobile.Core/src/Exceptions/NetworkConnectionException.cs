/*
 * Raised by NetworkService.ProcessApi in place of an HttpRequestException, which it keeps as its
 * inner exception.
 */
using System;

namespace Ticketing.Mobile.Core.Exceptions
{
    public class NetworkConnectionException : Exception
    {
        public NetworkConnectionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
