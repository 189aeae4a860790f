/*
 * Typed request wrapper for RedeemGoogleIap, binding the generic base to its request, response and
 * error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;
namespace NeutronBackendAPI
{
    public class NeutronRequestRedeemGoogleIap : NeutronRequest<RedeemGoogleIapRequest, RedeemGoogleIapResponse, RedeemGoogleIapError>
    {
        /// <summary>
        /// The base keeps the ID and both callbacks exactly as passed.
        /// </summary>
        public NeutronRequestRedeemGoogleIap(int id, RedeemGoogleIapRequest originalRequest
            , System.Action<RedeemGoogleIapRequest, RedeemGoogleIapResponse> successCallback
            , System.Action<RedeemGoogleIapRequest, RedeemGoogleIapError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
