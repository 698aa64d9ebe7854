/*
 * Carries an access token, its expiry time and the paired refresh token.
 */
using System;

namespace Ticketing.Mobile.Common.Dto
{
    public class AuthTokenDto
    {
        public string RefreshToken { get; set; }
        public DateTime AccessTokenExpiration { get; set; }
        public string Token { get; set; }
    }
}
