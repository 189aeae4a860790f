namespace BackendAPI
{
    /// <summary>
    /// Container class for the backend responses that are paired 
    /// with a request of the same request id
    /// </summary>
    public class Response {
        /// <summary>
        /// ResponseCode is -1 when the request could not be sent at all; Errors then holds the
        /// exception message and Body is "failed".
        /// </summary>
        public long ResponseCode;
        public string Errors;
        public string Body;
    }
}
