/*
 * Typed request wrapper for fetching virtual purchase definitions, binding the generic base to the
 * matching request, response and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;
namespace NeutronBackendAPI
{
    public class NeutronRequestGetVirtualPurchaseDefinitions : NeutronRequest<GetVirtualPurchaseDefinitionsRequest, GetVirtualPurchaseDefinitionsResponse, GetVirtualPurchaseDefinitionsError>
    {
        /// <summary>
        /// No extra handling; the base stores the ID, the original request and both callbacks as
        /// given.
        /// </summary>
        public NeutronRequestGetVirtualPurchaseDefinitions(int id, GetVirtualPurchaseDefinitionsRequest originalRequest
            , System.Action<GetVirtualPurchaseDefinitionsRequest, GetVirtualPurchaseDefinitionsResponse> successCallback
            , System.Action<GetVirtualPurchaseDefinitionsRequest, GetVirtualPurchaseDefinitionsError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
