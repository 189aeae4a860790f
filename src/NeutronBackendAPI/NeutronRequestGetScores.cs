/*
 * Typed request wrapper for fetching scores, binding the generic base to the scores request,
 * response and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;
namespace NeutronBackendAPI
{
    public class NeutronRequestGetScores : NeutronRequest<GetScoresRequest, GetScoresResponse, GetScoresError>
    {
        /// <summary>
        /// Forwards its arguments unchanged.
        /// </summary>
        public NeutronRequestGetScores(int id, GetScoresRequest originalRequest
            , System.Action<GetScoresRequest, GetScoresResponse> successCallback
            , System.Action<GetScoresRequest, GetScoresError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
