/*
 * Typed request wrapper for deleting a message, binding the generic base to the delete request,
 * response and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;
namespace NeutronBackendAPI
{
    public class NeutronRequestDeleteMessage : NeutronRequest<DeleteMessageRequest, DeleteMessageResponse, DeleteMessageError>
    {
        /// <summary>
        /// Callbacks are stored unchanged by the base.
        /// </summary>
        public NeutronRequestDeleteMessage(int id, DeleteMessageRequest originalRequest
            , System.Action<DeleteMessageRequest, DeleteMessageResponse> successCallback
            , System.Action<DeleteMessageRequest, DeleteMessageError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
