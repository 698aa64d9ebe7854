/*
 * IdentityService saves and reads this record whole under one key, so any change needs the full
 * object written back; StartupService reads only Token from it.
 */
namespace Ticketing.Mobile.Core.Data.Models
{
    /// <summary>
    /// The signed-in customer: the tokens, the portal signed in to and the profile fields.
    /// </summary>
    public class Identity
    {
        public int Id { get; set; }
        /// <summary>
        /// A null or empty Token is what StartupService takes as signed out, which sends the app to
        /// the Landing page.
        /// </summary>
        public string Token { get; set; }
        public string RefreshToken { get; set; }
        public int SelectedTeamPortalId { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// A long, unlike the int ids of this record.
        /// </summary>
        public long FanCardId { get; set; }
        public int CountryId { get; set; }
        public string BuildingName { get; set; }
        public string BuildingNumber { get; set; }
        public bool Company { get; set; }
        public string CompanyEmail { get; set; }
        public string CompanyName { get; set; }
        public string CompanyPhone { get; set; }
        public string CompanyRegVatNo { get; set; }
        public string District { get; set; }
        public bool IsMarketingAccepted { get; set; }
        public bool IsThirdPartyAccepted { get; set; }
        public string Mobile { get; set; }
        public string Municipality { get; set; }
        public string Phone { get; set; }
        public string PostalCode { get; set; }
        public string Street { get; set; }
    }
}
