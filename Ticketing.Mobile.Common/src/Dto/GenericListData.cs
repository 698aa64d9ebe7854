/*
 * Same envelope as GenericData but with a sequence payload, and the same JSON keys for the status
 * and maintenance fields.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ticketing.Mobile.Common.Dto
{
    public class GenericListData<T>
    {
        /// <summary>
        /// Declared as IEnumerable, so Newtonsoft.Json fills it with a list it creates, and it
        /// stays null when the data key is absent.
        /// </summary>
        [JsonProperty("data")]
        public IEnumerable<T> Data { get; set; }

        [JsonProperty("statusCode")]
        public int StatusCode { get; set; }

        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("isSuccess")]
        public bool IsSuccess { get; set; }

        [JsonProperty("errorMessage")]
        public string ErrorMessage { get; set; }

        [JsonProperty("underMaintenanceUserFriendlyMessage")]
        public string UnderMaintenanceUserFriendlyMessage { get; set; }

        [JsonProperty("isUnderMaintenance")]
        public bool IsUnderMaintenance { get; set; }
    }
}
