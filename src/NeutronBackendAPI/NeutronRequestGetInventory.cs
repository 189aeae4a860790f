/*
 * Typed request wrapper for reading the inventory, fixing the generic base's request, response and
 * error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;

namespace NeutronBackendAPI
{
    public class NeutronRequestGetInventory : NeutronRequest<GetInventoryRequest, GetInventoryResponse, GetInventoryError>
    {
        /// <summary>
        /// Both callbacks are stored as passed.
        /// </summary>
        public NeutronRequestGetInventory(int id, GetInventoryRequest originalRequest
            , System.Action<GetInventoryRequest, GetInventoryResponse> successCallback
            , System.Action<GetInventoryRequest, GetInventoryError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
