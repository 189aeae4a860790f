/*
 * Typed request wrapper for ValidateAppleIap, binding the generic base to its request, response
 * and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;
namespace NeutronBackendAPI
{
    public class NeutronRequestValidateAppleIap : NeutronRequest<ValidateAppleIapRequest, ValidateAppleIapResponse, ValidateAppleIapError>
    {
        /// <summary>
        /// Passes every argument to the base unchanged, so both callbacks run as supplied.
        /// </summary>
        public NeutronRequestValidateAppleIap(int id, ValidateAppleIapRequest originalRequest
            , System.Action<ValidateAppleIapRequest, ValidateAppleIapResponse> successCallback
            , System.Action<ValidateAppleIapRequest, ValidateAppleIapError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
