namespace BackendAPI
{
    /// <summary>
    /// Container class for the backend requests ready to be made
    /// </summary>
    public class Request
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="relativeURL">Relative url of the API request</param>
        /// <param name="method">HTTP method for the request</param>
        /// <param name="body">A string containing the body of the request to be made in json</param>
        /// <param name="callback">Callback function in case the response is expected to be managed as soon as it arrives</param> 
        /// <param name="id">Request id as identification token</param>
        public Request(string relativeURL, RequestMethod method, string body, RequestCallback callback, int id)
        {
            // The id is not checked for uniqueness; callers passing their own id may reuse one
            // already queued.
            ID = id;
            RelativeURL = relativeURL;
            Method = method;
            Body = body;
            // Callback may be null, in which case the response is discarded after the request
            // completes.
            Callback = callback;
        }

        /// <summary>
        /// Gets the identification token of the request.
        /// </summary>
        public int ID {
            get; private set;
        }

        /// <summary>
        /// Gets the relative server URL of the request.
        /// </summary>
        /// <value>The relative URL.</value>
        public string RelativeURL {
            get; private set;
        }

        /// <summary>
        /// Gets the HTTP Method of the request
        /// </summary>
        public RequestMethod Method {
            get; private set;
        }

        /// <summary>
        /// Gets the body of the request in json string
        /// </summary>
        /// <value>The body in json.</value>
        public string Body {
            get; private set;
        }

        /// <summary>
        /// Gets the callback function of the request.
        /// </summary>
        public RequestCallback Callback {
            get; private set;
        }
    }
}
