/*
 * Password change request pairing a user id with the old and new passwords.
 */
namespace Ticketing.Mobile.Common.Dto
{
    public class ChangeUserPasswordDto
    {
        public long UserId { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
    }
}
