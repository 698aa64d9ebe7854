/*
 * Response envelope without a payload, with the same status, error and maintenance fields as
 * GenericData and GenericListData.
 */
namespace Ticketing.Mobile.Common.Dto
{
    public class BaseResponse
    {
        public int StatusCode { get; set; }
        public int Id { get; set; }
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
        public string UnderMaintenanceUserFriendlyMessage { get; set; }
        public bool IsUnderMaintenance { get; set; }
    }
}
