/*
 * Typed request wrapper for adding a score; it only binds the generic base to the score request,
 * response and error types and forwards its arguments unchanged.
 */
using NeutronBackendAPI.JsonObjects;
using System;
namespace NeutronBackendAPI
{
    public class NeutronRequestAddScore : NeutronRequest<AddScoreRequest, AddScoreResponse, AddScoreError>
    {
        public NeutronRequestAddScore(int id, AddScoreRequest originalRequest
            , System.Action<AddScoreRequest, AddScoreResponse> successCallback
            , System.Action<AddScoreRequest, AddScoreError> errorCallback) : base(id, originalRequest, successCallback, errorCallback)
        {
        }
    }
}
