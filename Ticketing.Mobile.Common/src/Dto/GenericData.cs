/*
 * Response envelope carrying a single payload of type T. Each JsonProperty attribute binds its
 * property to a camelCase JSON key when Newtonsoft.Json reads or writes it.
 */
using Newtonsoft.Json;

namespace Ticketing.Mobile.Common.Dto
{
    public class GenericData<T>
    {
        /// <summary>
        /// Data keeps the default of T, such as null for reference types, when the JSON has no data
        /// key.
        /// </summary>
        [JsonProperty("data")]
        public T Data { get; set; }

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
