/*
 * Team branding record holding a portal id, name and code plus two color strings, each mapped to a
 * JSON key.
 */
using Newtonsoft.Json;

namespace Ticketing.Mobile.Common.Dto
{
    public class TeamDto
    {
        /// <summary>
        /// Serialized under the key portalID, whose capital ID differs from the property name.
        /// </summary>
        [JsonProperty("portalID")]
        public int PortalId { get; set; }

        [JsonProperty("portalName")]
        public string PortalName { get; set; }

        [JsonProperty("portalCode")]
        public string PortalCode { get; set; }

        [JsonProperty("primaryColor")]
        public string PrimaryColor { get; set; }

        [JsonProperty("secondaryColor")]
        public string SecondaryColor { get; set; }
    }
}
