/*
 * Typed request wrapper for reading a player's score, binding the generic base to its request,
 * response and error types.
 */
using NeutronBackendAPI.JsonObjects;
using System;
namespace NeutronBackendAPI
{
    public class NeutronRequestGetPlayerScore : NeutronRequest<GetPlayerScoreRequest, GetPlayerScoreResponse, GetPlayerScoreError>
    {
        /// <summary>
        /// Adds nothing beyond the base; callbacks stay unwrapped.
        /// </summary>
        public NeutronRequestGetPlayerScore(int id, GetPlayerScoreRequest originalRequest
            , System.Action<GetPlayerScoreRequest, GetPlayerScoreResponse> successCallback
            , System.Action<GetPlayerScoreRequest, GetPlayerScoreError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
