/*
 * Typed request wrapper for resetting a password, binding the generic base to the reset request,
 * response and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;

namespace NeutronBackendAPI
{
    public class NeutronRequestResetPassword : NeutronRequest<ResetPasswordRequest, ResetPasswordResponse, ResetPasswordError>
    {
        /// <summary>
        /// Unlike the log-in wrappers, it stores no credentials and wraps no callback.
        /// </summary>
        public NeutronRequestResetPassword(int id, ResetPasswordRequest originalRequest
            , System.Action<ResetPasswordRequest, ResetPasswordResponse> successCallback
            , System.Action<ResetPasswordRequest, ResetPasswordError> errorCallback
            ) : base(id, originalRequest, successCallback, errorCallback)
        {
        }

    }
}
