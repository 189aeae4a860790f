/*
 * Typed request wrapper for adding an inventory item, binding the generic base to the matching
 * request, response and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;

namespace NeutronBackendAPI
{
    public class NeutronRequestAddInventoryItem : NeutronRequest<AddInventoryItemRequest, AddInventoryItemResponse, AddInventoryItemError>
    {
        /// <summary>
        /// Adds no behaviour; the base keeps the ID and both callbacks as given.
        /// </summary>
        public NeutronRequestAddInventoryItem(int id, AddInventoryItemRequest originalRequest
            , System.Action<AddInventoryItemRequest, AddInventoryItemResponse> successCallback
            , System.Action<AddInventoryItemRequest, AddInventoryItemError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
