/*
 * Typed request wrapper for sending a special message, binding the generic base to the matching
 * request, response and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;
namespace NeutronBackendAPI
{
    public class NeutronRequestSendSpecialMessage : NeutronRequest<SendSpecialMessageRequest, SendSpecialMessageResponse, SendSpecialMessageError>
    {
        /// <summary>
        /// Adds no behaviour; the ID and both callbacks are stored by the base as given.
        /// </summary>
        public NeutronRequestSendSpecialMessage(int id, SendSpecialMessageRequest originalRequest
            , System.Action<SendSpecialMessageRequest, SendSpecialMessageResponse> successCallback
            , System.Action<SendSpecialMessageRequest, SendSpecialMessageError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
