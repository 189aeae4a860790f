/*
 * Typed request wrapper for setting a currency balance, binding the generic base to the
 * set-balance request, response and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;
namespace NeutronBackendAPI
{
    public class NeutronRequestSetCurrencyBalance : NeutronRequest<SetCurrencyBalanceRequest, SetCurrencyBalanceResponse, SetCurrencyBalanceError>
    {
        /// <summary>
        /// Forwards every argument to the base; neither callback is wrapped.
        /// </summary>
        public NeutronRequestSetCurrencyBalance(int id, SetCurrencyBalanceRequest originalRequest
            , System.Action<SetCurrencyBalanceRequest, SetCurrencyBalanceResponse> successCallback
            , System.Action<SetCurrencyBalanceRequest, SetCurrencyBalanceError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
