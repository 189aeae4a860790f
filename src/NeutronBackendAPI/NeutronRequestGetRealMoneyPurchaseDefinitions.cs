/*
 * Typed request wrapper for fetching real-money purchase definitions, binding the generic base to
 * the matching request, response and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;
namespace NeutronBackendAPI
{
    public class NeutronRequestGetRealMoneyPurchaseDefinitions : NeutronRequest<GetRealMoneyPurchaseDefinitionsRequest, GetRealMoneyPurchaseDefinitionsResponse, GetRealMoneyPurchaseDefinitionsError>
    {
        /// <summary>
        /// No extra handling; the base stores the ID, the original request and both callbacks as
        /// given.
        /// </summary>
        public NeutronRequestGetRealMoneyPurchaseDefinitions(int id, GetRealMoneyPurchaseDefinitionsRequest originalRequest
            , System.Action<GetRealMoneyPurchaseDefinitionsRequest, GetRealMoneyPurchaseDefinitionsResponse> successCallback
            , System.Action<GetRealMoneyPurchaseDefinitionsRequest, GetRealMoneyPurchaseDefinitionsError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
