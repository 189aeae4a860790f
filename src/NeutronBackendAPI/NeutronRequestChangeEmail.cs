/*
 * Typed request wrapper for changing a player's email, binding the generic base to the email
 * request, response and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;

namespace NeutronBackendAPI
{
    public class NeutronRequestChangeEmail : NeutronRequest<ChangeEmailRequest, ChangeEmailResponse, ChangeEmailError>
    {
        /// <summary>
        /// Both callbacks are kept exactly as passed in.
        /// </summary>
        public NeutronRequestChangeEmail(int id, ChangeEmailRequest originalRequest
            , System.Action<ChangeEmailRequest, ChangeEmailResponse> successCallback
            , System.Action<ChangeEmailRequest, ChangeEmailError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
