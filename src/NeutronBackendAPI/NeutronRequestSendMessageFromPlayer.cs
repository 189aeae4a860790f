/*
 * Typed request wrapper for sending a message from a player, binding the generic base to the
 * matching request, response and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;
namespace NeutronBackendAPI
{
    public class NeutronRequestSendMessageFromPlayer : NeutronRequest<SendMessageFromPlayerRequest, SendMessageFromPlayerResponse, SendMessageFromPlayerError>
    {
        /// <summary>
        /// Adds no behaviour; the ID and both callbacks are stored by the base as given.
        /// </summary>
        public NeutronRequestSendMessageFromPlayer(int id, SendMessageFromPlayerRequest originalRequest
            , System.Action<SendMessageFromPlayerRequest, SendMessageFromPlayerResponse> successCallback
            , System.Action<SendMessageFromPlayerRequest, SendMessageFromPlayerError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
