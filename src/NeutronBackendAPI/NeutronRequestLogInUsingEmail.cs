/*
 * Wraps an email log-in so a successful reply stores the NeutronID and NeutronSecret from the
 * response before the caller's success callback runs.
 */
using NeutronBackendAPI.JsonObjects;
using System;

namespace NeutronBackendAPI
{
    public class NeutronRequestLogInUsingEmail : NeutronRequest<LogInUsingEmailRequest, LogInUsingEmailResponse, LogInUsingEmailError>
    {
        public NeutronRequestLogInUsingEmail(int id, LogInUsingEmailRequest originalRequest, System.Action<LogInUsingEmailRequest, LogInUsingEmailResponse> successCallback, System.Action<LogInUsingEmailRequest, LogInUsingEmailError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
            // Overrides the callback the base stored; the caller's callback must not be null, and
            // the error callback is left as passed.
            SuccessCallback = (LogInUsingEmailRequest request, LogInUsingEmailResponse response) => { NeutronBackend.StoreNeutronCredentials(response.NeutronID, response.NeutronSecret); successCallback(request, response); };

        }
    }
}
