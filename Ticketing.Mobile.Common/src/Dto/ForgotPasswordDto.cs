/*
 * Password reset request holding the target email, that email's subject and body, an expiry period
 * and the reset page URL.
 */
namespace Ticketing.Mobile.Common.Dto
{
    public class ForgotPasswordDto
    {
        public string Email { get; set; }
        public string EmailSubject { get; set; }
        public string EmailBody { get; set; }
        public int ExpiryPeriod { get; set; }
        public string ResetPasswordPageUrl { get; set; }
    }
}
