/*
 * Wraps a log-out request and clears the stored credentials as soon as the wrapper is built.
 */
using NeutronBackendAPI.JsonObjects;
using System;

namespace NeutronBackendAPI
{
    public class NeutronRequestLogOut : NeutronRequest<LogOutRequest, LogOutResponse, LogOutError>
    {
        public NeutronRequestLogOut(int id, LogOutRequest originalRequest
            , System.Action<LogOutRequest, LogOutResponse> successCallback
            , System.Action<LogOutRequest, LogOutError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
            // Runs in the constructor, before any reply, so credentials are cleared whether the
            // server later succeeds or fails.
            NeutronBackend.ClearNeutronCredentials();

        }
    }
}
