/*
 * Typed request wrapper for GetNearRanking, binding the generic base to its request, response and
 * error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;
namespace NeutronBackendAPI
{
    public class NeutronRequestGetNearRanking : NeutronRequest<GetNearRankingRequest, GetNearRankingResponse, GetNearRankingError>
    {
        /// <summary>
        /// Adds nothing beyond the base; callbacks stay unwrapped.
        /// </summary>
        public NeutronRequestGetNearRanking(int id, GetNearRankingRequest originalRequest
            , System.Action<GetNearRankingRequest, GetNearRankingResponse> successCallback
            , System.Action<GetNearRankingRequest, GetNearRankingError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
    }
    }
}
