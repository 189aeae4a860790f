using UnityEngine;
using UnityEngine.Networking;

namespace BackendAPI
{
    /// <summary>
    /// Handles the header related responsabilities on session maintenance 
    /// </summary>
    public class UserSession
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public UserSession()
        {}

        /// <summary>
        /// Gets the authentication token of the current session
        /// </summary>
        /// <value>Authentication token of the current session</value>
        public string AccesToken {
            get; private set;
        }

        /// <summary>
        /// Gets the uid of the current session
        /// </summary>
        /// <value>User identifier of the current session</value>
        public string Uid {
            get; private set;
        }

        /// <summary>
        /// Gets the client information of the current session
        /// </summary>
        /// <value>Client device information of the current session</value>
        public string Client {
            get; private set;
        }

        /// <summary>
        /// Gets the session related headers for the completed requests, storing
        /// them to make the next request with the same session
        /// </summary>
        /// <param name="webRequest">Completed web request from the backend</param>
        /// <param name="getClientHeader">Flag for retrieving the client header</param>
        public void Update(UnityWebRequest webRequest, bool getClientHeader)
        {
            // Uid and access-token are overwritten on every update, and the caller only calls this
            // when access-token is present, so a response without it keeps the old session.
            Uid = webRequest.GetResponseHeader("uid");
            AccesToken = webRequest.GetResponseHeader("access-token");
            if (getClientHeader)
            {
                // When getClientHeader is false the previous Client value is left untouched rather
                // than cleared.
                Client = webRequest.GetResponseHeader("client");
            }
        }

        /// <summary>
        /// Drop the current session, to be used when log out
        /// </summary>
        public void DropSession()
        {
            // Empty strings make the backend stop sending session headers, since it checks
            // IsNullOrEmpty on the token.
            Uid = string.Empty;
            AccesToken = string.Empty;
            Client = string.Empty;           
        }
    }
}
