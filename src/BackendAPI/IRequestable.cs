/*
 * Defines how a caller sends a request to a relative URL with a method and body, then gets the
 * request and response back through a callback.
 */
namespace BackendAPI
{
    public delegate void RequestCallback(Request request, Response response);

    public enum RequestMethod
    {
        POST,
        GET,
        PUT,
        DELETE
    }

    public interface IRequestable
    {
        void Request(string relativeURL, RequestMethod method, string body, RequestCallback callback);
        void Request(string relativeURL, RequestMethod method, string body, RequestCallback callback, int requestID);
    }
}
