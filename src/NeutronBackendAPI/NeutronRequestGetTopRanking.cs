/*
 * Binds the generic request wrapper to the top-ranking request, response and error types without
 * adding any behavior of its own.
 */
using System;
using NeutronBackendAPI.JsonObjects;

namespace NeutronBackendAPI
{
    public class NeutronRequestGetTopRanking : NeutronRequest<GetTopRankingRequest, GetTopRankingResponse, GetTopRankingError>
    {
        /// <summary>
        /// Forwards the id, the request and both callbacks unchanged to the base; each callback
        /// receives the original request together with the response or the error.
        /// </summary>
        public NeutronRequestGetTopRanking(
            int id,
            GetTopRankingRequest originalRequest,
            Action<GetTopRankingRequest, GetTopRankingResponse> successCallback,
            Action<GetTopRankingRequest, GetTopRankingError> errorCallback)
            : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
