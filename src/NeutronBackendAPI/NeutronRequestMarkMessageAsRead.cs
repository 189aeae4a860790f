/*
 * Typed request wrapper for marking a message as read, binding the generic base to the matching
 * request, response and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;
namespace NeutronBackendAPI
{
    public class NeutronRequestMarkMessageAsRead : NeutronRequest<MarkMessageAsReadRequest, MarkMessageAsReadResponse, MarkMessageAsReadError>
    {
        /// <summary>
        /// Forwards every argument to the base; neither callback is wrapped.
        /// </summary>
        public NeutronRequestMarkMessageAsRead(int id, MarkMessageAsReadRequest originalRequest
            , System.Action<MarkMessageAsReadRequest, MarkMessageAsReadResponse> successCallback
            , System.Action<MarkMessageAsReadRequest, MarkMessageAsReadError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
