using System;

namespace Ticketing.Mobile.Core.Exceptions
{
    /// <summary>
    /// The access token was refused and could not be refreshed.
    /// </summary>
    public class UnothorizedException : Exception
    {
    }
}
