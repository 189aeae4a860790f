/*
 * Typed request wrapper for updating a player's additional information, binding the generic base
 * to the matching request, response and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;
namespace NeutronBackendAPI
{
    public class NeutronRequestUpdateAdditionalPlayerInfo : NeutronRequest<UpdateAdditionalPlayerInfoRequest, UpdateAdditionalPlayerInfoResponse, UpdateAdditionalPlayerInfoError>
    {
        /// <summary>
        /// Adds no behaviour; the base keeps the ID, the original request and both callbacks as
        /// given.
        /// </summary>
        public NeutronRequestUpdateAdditionalPlayerInfo(int id, UpdateAdditionalPlayerInfoRequest originalRequest
            , System.Action<UpdateAdditionalPlayerInfoRequest, UpdateAdditionalPlayerInfoResponse> successCallback
            , System.Action<UpdateAdditionalPlayerInfoRequest, UpdateAdditionalPlayerInfoError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
