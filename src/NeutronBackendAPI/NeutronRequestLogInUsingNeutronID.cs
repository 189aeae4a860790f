/*
 * Wraps a log-in by NeutronID so a successful reply stores credentials before the caller's success
 * callback runs.
 */
using NeutronBackendAPI.JsonObjects;
using System;

namespace NeutronBackendAPI
{
    public class NeutronRequestLogInUsingNeutronID : NeutronRequest<LogInUsingNeutronIDRequest, LogInUsingNeutronIDResponse, LogInUsingNeutronIDError>
    {
        public NeutronRequestLogInUsingNeutronID(int id, LogInUsingNeutronIDRequest originalRequest
            , System.Action<LogInUsingNeutronIDRequest, LogInUsingNeutronIDResponse> successCallback
            , System.Action<LogInUsingNeutronIDRequest, LogInUsingNeutronIDError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
            // Replaces the callback stored by the base; errors still go straight to the caller's
            // error callback.
            SuccessCallback = (LogInUsingNeutronIDRequest request, LogInUsingNeutronIDResponse response) => {
                // The ID is taken from the request, since only the secret is read from the
                // response.
                NeutronBackend.StoreNeutronCredentials(request.NeutronID, response.NeutronSecret);
                // Called last so it runs after storage; a null callback throws at this point.
                successCallback(request, response); };

        }
    }
}
