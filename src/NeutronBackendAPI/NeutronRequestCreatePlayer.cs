/*
 * Wraps a create-player request so a successful reply stores the NeutronID and NeutronSecret from
 * the response before the caller's success callback runs.
 */
using NeutronBackendAPI.JsonObjects;
using System;

namespace NeutronBackendAPI
{
    public class NeutronRequestCreatePlayer : NeutronRequest<CreatePlayerRequest, CreatePlayerResponse, CreatePlayerError>
    {
        public NeutronRequestCreatePlayer(int id, CreatePlayerRequest originalRequest
            , System.Action<CreatePlayerRequest, CreatePlayerResponse> successCallback
            , System.Action<CreatePlayerRequest, CreatePlayerError> errorCallback)
            : base(id, originalRequest, successCallback, errorCallback)
        {
            // Replaces the callback the base stored; the caller's callback, which must not be
            // null, runs after storage, and errors pass through unwrapped.
            SuccessCallback = (CreatePlayerRequest request, CreatePlayerResponse response) => { NeutronBackend.StoreNeutronCredentials(response.NeutronID, response.NeutronSecret); successCallback(request, response); };
        }
    }
}
