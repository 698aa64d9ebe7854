/*
 * Holds a customer id that is read from the JSON key customerId.
 */
using Newtonsoft.Json;

namespace Ticketing.Mobile.Common.Dto
{
    public class UserInfoDto
    {
        [JsonProperty("customerId")]
        public int CustomerId { get; set; }
    }
}
