/*
 * A data call's outcome and failure category; the generic form adds the payload.
 */
namespace Ticketing.Mobile.Core.Network
{
    public enum DataProcessingErrorTypes
    {
        /// <summary>
        /// None is the enum's default value, so a new result has no error type until one is set.
        /// </summary>
        None,
        ApiError,
        ConnectionError,
        Unauthorized,
        CustomHandled,
        UnknownError
    }

    public class DataProcessingResult
    {
        public bool Succeeded { get; set; }
        public string ErrorMessage { get; set; }
        public DataProcessingErrorTypes ErrorType { get; set; }
        public bool IsDataError { get; set; }
    }

    public class DataProcessingResult<T> : DataProcessingResult
    {
        public T Result { get; set; }
    }
}
