/*
 * Wraps a user-name log-in so a successful reply stores the NeutronID and NeutronSecret from the
 * response before the caller's success callback runs.
 */
using NeutronBackendAPI.JsonObjects;
using System;

namespace NeutronBackendAPI
{
    public class NeutronRequestLogInUsingUserName : NeutronRequest<LogInUsingUserNameRequest, LogInUsingUserNameResponse, LogInUsingUserNameError>
    {
        public NeutronRequestLogInUsingUserName(int id, LogInUsingUserNameRequest originalRequest
            , System.Action<LogInUsingUserNameRequest, LogInUsingUserNameResponse> successCallback
            , System.Action<LogInUsingUserNameRequest, LogInUsingUserNameError> errorCallback) 
            : base(id, originalRequest, successCallback, errorCallback)
        {
            // Replaces the callback the base stored; storage comes first, the caller's callback
            // must not be null, and the error callback stays as passed.
            SuccessCallback = (LogInUsingUserNameRequest request, LogInUsingUserNameResponse response) => { NeutronBackend.StoreNeutronCredentials(response.NeutronID, response.NeutronSecret); successCallback(request, response); };

        }
    }
}
