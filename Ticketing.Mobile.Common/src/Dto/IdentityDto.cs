/*
 * Sign-in credentials made of an email and a password.
 */
namespace Ticketing.Mobile.Common.Dto
{
    public class IdentityDto
    {
        public string Password { get; set; }
        public string Email { get; set; }
    }
}
