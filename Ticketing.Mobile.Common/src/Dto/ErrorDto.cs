/*
 * Describes one error; Message starts as an empty string rather than null.
 */
namespace Ticketing.Mobile.Common.Dto
{
    public class ErrorDto
    {
        public string Status { get; set; }
        public string Title { get; set; }
        public string Message { get; set; } = "";
        public string Property { get; set; }
    }
}
