/*
 * Typed request wrapper for removing an inventory item, binding the generic base to the matching
 * request, response and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;

namespace NeutronBackendAPI
{
    public class NeutronRequestRemoveInventoryItem : NeutronRequest<RemoveInventoryItemRequest, RemoveInventoryItemResponse, RemoveInventoryItemError>
    {
        /// <summary>
        /// Forwards every argument to the base; neither callback is wrapped.
        /// </summary>
        public NeutronRequestRemoveInventoryItem(int id, RemoveInventoryItemRequest originalRequest
            , System.Action<RemoveInventoryItemRequest, RemoveInventoryItemResponse> successCallback
            , System.Action<RemoveInventoryItemRequest, RemoveInventoryItemError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
