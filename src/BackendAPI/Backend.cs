using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;

namespace BackendAPI
{
    /// <summary>
    /// Manages the connection with the server
    /// </summary>
    public class Backend : IRequestable
    {
        private const string ContentTypeApplicationJson = "application/json";

        private UserSession userSession = new UserSession();

        #region Public Properties

        /// <summary>
        /// The IP address of the webserver or route to which the requests must be made.
        /// </summary>
        public string ServerIP;

        /// <summary>
        /// Flag for debugging.
        /// </summary>
        public bool DebugActive;

        /// <summary>
        /// Header flag when client header is necessary
        /// </summary>
        public bool UseClientHeader;

        /// <summary>
        /// Header flag used when session token maintenance is needed
        /// </summary>
        public bool MaintainSession;

        /// <summary>
        /// What strategy of request will be used: in a queue (true), or stacked (false)
        /// </summary>
        public bool UseRequestQueue;

        #endregion

        #region Private Properties

        /// <summary>
        /// The coroutine object from the MonoBehaviour class
        /// </summary>
        private MonoBehaviour coroutineObject;

        /// <summary>
        /// A FIFO of request calls
        /// </summary>
        private LinkedList<Request> requestsQueue;

        /// <summary>
        /// The current request
        /// </summary>
        private Coroutine currentRequest;

        /// <summary>
        /// Counts requests ever added, never decremented; it is also the default id, so the first
        /// auto id is 0, and a custom id still advances it.
        /// </summary>
        private int requestCounter;

        #endregion

        /// <summary>
        /// Initializes members of the class.
        /// </summary>
        /// <param name="serverIP">The IP address of the webserver.</param>
        /// <param name="coroutineObject">An object to run coroutines from.</param>
        /// <param name="debugActive">(Optional) Flag for debugging.</param>
        /// <param name="useRequestQueue">(Optional) What strategy is for the requests performance, by default the stack.</param>
        /// <param name="maintainSession">(Optional) Flag for maintaining the session tokens.</param>
        /// <param name="useClientHeader">(Optional) Flag to use the client header.</param>
        public Backend(string serverIP, MonoBehaviour coroutineObject, bool debugActive = false, bool useRequestQueue = false,
           bool maintainSession = false, bool useClientHeader = false)
        {
            // Public properties initialization
            ServerIP = serverIP;
            DebugActive = debugActive;
            this.coroutineObject = coroutineObject;
            UseRequestQueue = useRequestQueue;
            MaintainSession = maintainSession;
            UseClientHeader = useClientHeader;
            // Private properties initialization
            requestsQueue = new LinkedList<Request>();
            // Null means no request is in flight; the queue strategy waits while this is set.
            currentRequest = null;
            requestCounter = 0;
        }
       
        /// <summary>
        /// This method goes directly to the server to get the response
        /// </summary>
        /// <param name="relativeURL">url to perform the request to</param>
        /// <param name="method">method of the request, these are the standard ones supported by the API (GET, POST, PUT and DELETE)</param>
        /// <param name="body">body to send to the server, mainly in POST and PUT methods</param>
        /// <param name="callback">Callback delegate to the function that will process the server response</param>
        /// <param name="requestID">Custom identification token for the request</param>
        public void Request(string relativeURL, RequestMethod method, string body, RequestCallback callback, int requestID)
        {
            // Requests are always appended and taken from the front, so even in stack mode they
            // start in the order they were added.
            requestsQueue.AddLast(new Request(relativeURL, method, body, callback, requestID));
            // Incremented after the request is built, so with the overload below the id equals the
            // count of earlier requests, e.g. 0, 1, 2.
            ++requestCounter;
            PerformNextRequest();
        }

        /// <summary>
        /// This method goes directly to the server to get the response
        /// </summary>
        /// <param name="relativeURL">url to perform the request to</param>
        /// <param name="method">method of the request, these are the standard ones supported by the API (GET, POST, PUT and DELETE)</param>
        /// <param name="body">body to send to the server, mainly in POST and PUT methods</param>
        /// <param name="callback">Callback delegate to the function that will process the server response</param>
        public void Request(string relativeURL, RequestMethod method, string body, RequestCallback callback)
        {
            // A custom id passed to the other overload may equal a later automatic id.
            Request(relativeURL, method, body, callback, requestCounter);
        }

        /// <summary>
        /// Drop the current session.
        /// </summary>
        public void DropSession()
        {
            if (userSession != null)
            {
                userSession.DropSession();
            }
        }

        /// <summary>
        /// If the strategy of requests is the stack type it will always perform new requests,
        /// instead it only performs a new one when a request finishes.
        /// </summary>
        private void PerformNextRequest()
        {
            // In stack mode this check is skipped, so each call starts another coroutine at once
            // and currentRequest only tracks the latest one started.
            if (UseRequestQueue && currentRequest != null) return;
            // Reached at the end of every coroutine; an empty queue just stops the chain.
            if (requestsQueue.Count <= 0) return;

            var nextRequest = requestsQueue.First.Value;
            // Removed before starting so a coroutine finishing synchronously and calling back in
            // cannot take the same request twice.
            requestsQueue.RemoveFirst();
            // StartCoroutine runs until the first yield before returning; every path of the
            // coroutine yields at least once, so it is still running when stored here.
            currentRequest = coroutineObject.StartCoroutine(RequestCoroutine(nextRequest));
        }

        /// <summary>
        /// When a request ends remove the forgotten reference to avoid null references
        /// </summary>
        private void EndCurrentRequest()
        {
            // Clearing this is what lets queue mode start the next request.
            currentRequest = null;
        }

        /// <summary>
        /// Masks a session token so it never appears in the logs
        /// </summary>
        /// <param name="token">The token to mask</param>
        /// <returns>A placeholder telling only whether the token is present</returns>
        private static string MaskToken(string token)
        {
            // Only presence is revealed, so logs can show whether a session exists without
            // exposing its value.
            return string.IsNullOrEmpty(token) ? "<none>" : "<redacted>";
        }

        /// <summary>
        /// Coroutine of the request
        /// </summary>
        /// <param name="requestObject">The associated request to this coroutine</param>
        /// <returns></returns>
        private IEnumerator RequestCoroutine(Request requestObject)
        {
            // The relative URL of the request appended to the IP 
            var relativeURL = requestObject.RelativeURL;
            // The HTTP Method of the request
            var method = requestObject.Method;
            // The request body in JSON   
            var body = requestObject.Body;
            // Callback function, if null wont call any function at the end of the coroutine
            var callback = requestObject.Callback;

            #region Debugging request call

            // Logs the full body, which may hold credentials when debugging is on.
            if (DebugActive)
            {
                Debug.Log(" ------------- Request to be made: ------------- ");
                Debug.Log(" RequestID: " + requestObject.ID);
                Debug.Log(" RelativeUrl: " + relativeURL);
                Debug.Log(" Method: " + method.ToString());
                Debug.Log(" Body: " + body);
            }
            #endregion

            // Concatenate into the full URI
            var webRequest = ConstructWebRequest(ServerIP + relativeURL, body, ContentTypeApplicationJson, method.ToString());
            // Stays null if Send throws, and that selects the failure branch below.
            AsyncOperation webRequestObject = null;
            var exceptionMessage = string.Empty;
            try
            {
                // This is the part that performs the request to the server and awaits the response
                webRequestObject = webRequest.Send();
            }
            catch (System.Exception exception)
            {
                exceptionMessage = exception.Message;
            }

            // When the webrequest gives its object (no Unity/Internet exceptions)
            if (webRequestObject != null)
            {
                // Resumes when the transfer completes, including HTTP error codes; these still
                // reach the success branch with webRequest.error set.
                yield return webRequestObject;

                #region Debugging request response
                if (DebugActive)
                {
                    Debug.Log("HTTP response code: " + webRequest.responseCode);
                    Debug.Log("Returned body: " + webRequest.downloadHandler.text);
                    // The uid and client headers are logged as they are; only the access token is
                    // masked.
                    if (MaintainSession)
                    {
                        Debug.Log("---------- Important headers: ---------- ");
                        Debug.Log("uid: " + webRequest.GetResponseHeader("uid"));
                        Debug.Log("access-token: " + MaskToken(webRequest.GetResponseHeader("access-token")));
                        if (UseClientHeader)
                        {
                            Debug.Log("client: " + webRequest.GetResponseHeader("client"));
                        }
                    }
                }
                #endregion

                // If session expects a new maintenance it updates the tokens of the current session
                if (MaintainSession && !string.IsNullOrEmpty(webRequest.GetResponseHeader("access-token")))
                {
                    // Runs before the callback so a callback that immediately issues a new request
                    // already uses the refreshed tokens.
                    userSession.Update(webRequest, UseClientHeader);
                }

                // Built for any completed transfer, so callers must inspect ResponseCode and
                // Errors themselves.
                Response response = new Response
                {
                    ResponseCode = webRequest.responseCode,
                    Errors = webRequest.error,
                    Body = webRequest.downloadHandler.text
                };

                // The callback runs before the next queued request starts; an exception thrown
                // here stops the coroutine before cleanup, leaving currentRequest set and halting
                // the queue.
                if (callback != null)
                    callback(requestObject, response);
            }
            else
            {
                // Failure reported with code -1 and the literal body "failed", a frame later so
                // the coroutine is not over before StartCoroutine returns.
                yield return null;
                Response response = new Response
                {
                    ResponseCode = -1,
                    Errors = exceptionMessage,
                    Body = "failed"
                };
                if (callback != null)
                    callback(requestObject, response);
            }

            // Clean up all the allocated space
            webRequest.Dispose();
            // Must come before PerformNextRequest, or queue mode would see a request still in
            // flight and never start the next one.
            EndCurrentRequest();
            // Evaluate next request
            PerformNextRequest();
            // Ends the coroutine explicitly after cleanup; nothing follows.
            yield break;
        }

        /// <summary>
        /// Used to construct the web request for the backend
        /// </summary>
        /// <param name="url">url to perform the request to</param>
        /// <param name="body">body to send to the server, mainly in POST and PUT methods</param>
        /// <param name="contentType">Type of content expected to be sent, in general application/json</param>
        /// <param name="method">method of the request, these are the standard ones supported by the API (GET, POST, PUT and DELETE)</param>
        /// <returns>Return the UnityWebRequest object</returns>
        private UnityWebRequest ConstructWebRequest(string url, string body, string contentType, string method)
        {
            // ServerIP and relative URL are joined by plain concatenation, so any separating slash
            // must already be in one of them.
            var webRequest = new UnityWebRequest(url);

            // A body is uploaded for every method, GET included; a null body uploads none.
            if (body != null)
                webRequest.uploadHandler = new UploadHandlerRaw(System.Text.Encoding.UTF8.GetBytes(body));
            webRequest.downloadHandler = new DownloadHandlerBuffer();
            webRequest.method = method;

            // Content-Type is always sent as JSON regardless of method.
            webRequest.SetRequestHeader("Content-Type", contentType);
            // If uid and access-token were found, add then in the current request
            if (MaintainSession && userSession != null && !string.IsNullOrEmpty(userSession.AccesToken))
            {
                webRequest.SetRequestHeader("uid", userSession.Uid);
                webRequest.SetRequestHeader("access-token", userSession.AccesToken);
                if (UseClientHeader)
                {
                    // Sent whenever UseClientHeader is set, even if no client value was ever
                    // stored.
                    webRequest.SetRequestHeader("client", userSession.Client);
                }

                #region Debugging session headers request call
                // Only the token is masked in this log; uid appears in plain text.
                if (DebugActive)
                {
                    Debug.Log(" [request] uid: " + userSession.Uid);
                    Debug.Log(" [request] access-token: " + MaskToken(userSession.AccesToken));
                }
                #endregion
            }

            // The caller owns this object and must Dispose it after the transfer.
            return webRequest;
        }       
    }
}
