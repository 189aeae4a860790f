/*
 * Typed request wrapper for RedeemAppleIap, binding the generic base to its request, response and
 * error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;
namespace NeutronBackendAPI
{
    public class NeutronRequestRedeemAppleIap : NeutronRequest<RedeemAppleIapRequest, RedeemAppleIapResponse, RedeemAppleIapError>
    {
        /// <summary>
        /// The base keeps the ID and both callbacks exactly as passed.
        /// </summary>
        public NeutronRequestRedeemAppleIap(int id, RedeemAppleIapRequest originalRequest
            , System.Action<RedeemAppleIapRequest, RedeemAppleIapResponse> successCallback
            , System.Action<RedeemAppleIapRequest, RedeemAppleIapError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
