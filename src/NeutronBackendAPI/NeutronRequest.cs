using System;
using System.Linq;

namespace NeutronBackendAPI
{
    /// <summary>
    /// Generic class that represents a request being passed by NeutronBackend
    /// </summary>
    public abstract class NeutronRequest<RequestType,ResponseType,ErrorType>: IIdentyficable
    {
        /// <summary>
        /// The success and error callbacks are stored as given, and null is not rejected here.
        /// Subclasses may replace SuccessCallback afterwards, which is why its setter is protected.
        /// </summary>
        public NeutronRequest(int id, RequestType originalRequest, System.Action<RequestType, ResponseType> successCallback, System.Action<RequestType, ErrorType> errorCallback)
        {
            // ID and OriginalRequest have private setters, so they are fixed for the life of the
            // wrapper once the constructor returns.
            ID = id;
            OriginalRequest = originalRequest;
            SuccessCallback = successCallback;
            ErrorCallback = errorCallback;
        }

        /// <summary>
        /// ID of the request. This ID is unique across all request made by a NeutronBackend object
        /// </summary>
        public int ID { get; private set; }

        /// <summary>
        /// Original request object this instance is wrapping
        /// </summary>
        public RequestType OriginalRequest { get; private set; }

        /// <summary>
        /// Success callback method that is expected to be invoked on a succesful response from server
        /// </summary>
        public System.Action<RequestType, ResponseType> SuccessCallback { get; protected set; }

        /// <summary>
        /// Error callback method that is expected to be invoked if an error response is received from server
        /// </summary>
        public System.Action<RequestType, ErrorType> ErrorCallback { get; protected set; }
    }
}
