/*
 * The editable profile, in the same fifteen fields as CustomerUpdateDto without its two ids, so
 * that views bound to it refresh as each field is set.
 */
using System.ComponentModel;

namespace Ticketing.Mobile.Core.Models.User
{
    /// <summary>
    /// Fody weaves a PropertyChanged raise into each setter at build time.
    /// </summary>
    public class UserProfileModel : INotifyPropertyChanged
    {
        public string BuildingName { get; set; }
        public string BuildingNumber { get; set; }
        /// <summary>
        /// Company and the two Is flags are bools, so they start false on a new model; the string
        /// fields start null.
        /// </summary>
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

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
