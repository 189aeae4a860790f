/*
 * Typed request wrapper for adding to a currency balance, binding the generic base to the
 * add-currency request, response and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;
namespace NeutronBackendAPI
{
    public class NeutronRequestAddCurrencyBalance : NeutronRequest<AddCurrencyBalanceRequest, AddCurrencyBalanceResponse, AddCurrencyBalanceError>
    {
        /// <summary>
        /// Passes every argument to the base unchanged, so both callbacks are invoked exactly as
        /// supplied.
        /// </summary>
        public NeutronRequestAddCurrencyBalance(int id, AddCurrencyBalanceRequest originalRequest
            , System.Action<AddCurrencyBalanceRequest, AddCurrencyBalanceResponse> successCallback
            , System.Action<AddCurrencyBalanceRequest, AddCurrencyBalanceError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
