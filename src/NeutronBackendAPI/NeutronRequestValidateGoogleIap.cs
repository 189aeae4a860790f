/*
 * Typed request wrapper for ValidateGoogleIap, binding the generic base to its request, response
 * and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;
namespace NeutronBackendAPI
{
    public class NeutronRequestValidateGoogleIap : NeutronRequest<ValidateGoogleIapRequest, ValidateGoogleIapResponse, ValidateGoogleIapError>
    {
        /// <summary>
        /// Passes every argument to the base unchanged, so both callbacks run as supplied.
        /// </summary>
        public NeutronRequestValidateGoogleIap(int id, ValidateGoogleIapRequest originalRequest
            , System.Action<ValidateGoogleIapRequest, ValidateGoogleIapResponse> successCallback
            , System.Action<ValidateGoogleIapRequest, ValidateGoogleIapError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
