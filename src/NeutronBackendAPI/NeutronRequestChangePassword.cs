/*
 * Typed request wrapper for changing a password, binding the generic base to the password request,
 * response and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;

namespace NeutronBackendAPI
{
    public class NeutronRequestChangePassword : NeutronRequest<ChangePasswordRequest, ChangePasswordResponse, ChangePasswordError>
    {
        /// <summary>
        /// Forwards all four arguments to the base without wrapping either callback.
        /// </summary>
        public NeutronRequestChangePassword(int id, ChangePasswordRequest originalRequest
            , System.Action<ChangePasswordRequest, ChangePasswordResponse> successCallback
            , System.Action<ChangePasswordRequest, ChangePasswordError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
