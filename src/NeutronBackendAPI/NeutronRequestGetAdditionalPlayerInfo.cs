/*
 * Typed request wrapper for fetching a player's additional information, binding the generic base
 * to the matching request, response and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;
namespace NeutronBackendAPI
{
    public class NeutronRequestGetAdditionalPlayerInfo : NeutronRequest<GetAdditionalPlayerInfoRequest, GetAdditionalPlayerInfoResponse, GetAdditionalPlayerInfoError>
    {
        /// <summary>
        /// No extra handling; the base keeps the ID and both callbacks as given.
        /// </summary>
        public NeutronRequestGetAdditionalPlayerInfo(int id, GetAdditionalPlayerInfoRequest originalRequest
            , System.Action<GetAdditionalPlayerInfoRequest, GetAdditionalPlayerInfoResponse> successCallback
            , System.Action<GetAdditionalPlayerInfoRequest, GetAdditionalPlayerInfoError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
