/*
 * Typed request wrapper for making a virtual purchase, binding the generic base to the purchase
 * request, response and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;

namespace NeutronBackendAPI
{
    public class NeutronRequestMakeVirtualPurchase : NeutronRequest<MakeVirtualPurchaseRequest, MakeVirtualPurchaseResponse, MakeVirtualPurchaseError>
    {
        /// <summary>
        /// Forwards every argument to the base; neither callback is wrapped.
        /// </summary>
        public NeutronRequestMakeVirtualPurchase(int id, MakeVirtualPurchaseRequest originalRequest
            , System.Action<MakeVirtualPurchaseRequest, MakeVirtualPurchaseResponse> successCallback
            , System.Action<MakeVirtualPurchaseRequest, MakeVirtualPurchaseError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
