/*
 * Typed request wrapper for fetching messages, fixing the generic base's request, response and
 * error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;
namespace NeutronBackendAPI
{
    public class NeutronRequestGetMessages : NeutronRequest<GetMessagesRequest, GetMessagesResponse, GetMessagesError>
    {
        /// <summary>
        /// Both callbacks are stored as passed.
        /// </summary>
        public NeutronRequestGetMessages(int id, GetMessagesRequest originalRequest
            , System.Action<GetMessagesRequest, GetMessagesResponse> successCallback
            , System.Action<GetMessagesRequest, GetMessagesError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
