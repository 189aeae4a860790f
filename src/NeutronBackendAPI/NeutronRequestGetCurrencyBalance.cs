/*
 * Typed request wrapper for reading a currency balance, binding the generic base to the balance
 * request, response and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;

namespace NeutronBackendAPI
{
    public class NeutronRequestGetCurrencyBalance : NeutronRequest<GetCurrencyBalanceRequest, GetCurrencyBalanceResponse, GetCurrencyBalanceError>
    {
        /// <summary>
        /// Forwards every argument to the base unchanged.
        /// </summary>
        public NeutronRequestGetCurrencyBalance(int id, GetCurrencyBalanceRequest originalRequest
            , System.Action<GetCurrencyBalanceRequest, GetCurrencyBalanceResponse> successCallback
            , System.Action<GetCurrencyBalanceRequest, GetCurrencyBalanceError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
