/*
 * Wraps a single refresh token string.
 */
namespace Ticketing.Mobile.Common.Dto
{
    public class RefreshTokenDto
    {
        public string RefreshToken { get; set; }
    }
}
