/*
 * Holds the data shapes for the backend's account, currency, purchase validation, leaderboard and
 * messaging exchanges: request classes extending NeutronBackendRequest, response classes extending
 * NeutronBackendResponse, error classes extending NeutronBackendError, and plain records that
 * responses hold in lists. Each is a property bag with a public parameterless constructor and
 * get/set properties, which lets a serializer create it and fill it by name. Errors report their
 * failure through independent boolean flags. None of these types validates or computes anything.
 */
using System.Collections.Generic;

namespace NeutronBackendAPI.JsonObjects
{
    /// <summary>
    /// A player's balance of one currency; WriteLock is the one to send with a later set or add.
    /// </summary>
    public class CurrencyBalance
    {
        /// <summary>
        /// Leaves Key, Name and WriteLock null and Amount 0, so a balance read before it is filled
        /// in shows zero rather than failing.
        /// </summary>
        public CurrencyBalance()
        {
        }

        public string Key { get; set; }
        public string Name { get; set; }
        public int Amount { get; set; }
        public string WriteLock { get; set; }
    }

    /// <summary>
    /// Carries account and device details on top of NeutronBackendRequest's own members; every one
    /// is a string that starts null, so any field the caller skips stays null.
    /// </summary>
    public class CreatePlayerRequest : NeutronBackendRequest
    {
        public CreatePlayerRequest()
        {
        }

        public string UserName { get; set; }
        public string DisplayName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string Country { get; set; }
        public string DeviceModel { get; set; }
        public string DeviceType { get; set; }
        public string Platform { get; set; }
    }

    /// <summary>
    /// One of three log-in requests, each with its own pair of credentials: Email with Password
    /// here, then NeutronID with NeutronSecret and UserName with Password in the two that follow.
    /// </summary>
    public class LogInUsingEmailRequest : NeutronBackendRequest
    {
        public LogInUsingEmailRequest()
        {
        }

        public string Email { get; set; }
        public string Password { get; set; }
    }

    public class LogInUsingNeutronIDRequest : NeutronBackendRequest
    {
        public LogInUsingNeutronIDRequest()
        {
        }

        public string NeutronID { get; set; }
        public string NeutronSecret { get; set; }
    }

    public class LogInUsingUserNameRequest : NeutronBackendRequest
    {
        public LogInUsingUserNameRequest()
        {
        }

        public string UserName { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// Has the same three members as AddCurrencyBalanceResponse and as CurrencyBalance less Name;
    /// being separate types, a handler written for one response does not accept the other.
    /// </summary>
    public class SetCurrencyBalanceResponse : NeutronBackendResponse
    {
        public SetCurrencyBalanceResponse()
        {
        }

        public string Key { get; set; }
        public int Amount { get; set; }
        public string WriteLock { get; set; }
    }

    public class AddCurrencyBalanceResponse : NeutronBackendResponse
    {
        public AddCurrencyBalanceResponse()
        {
        }

        public string Key { get; set; }
        public int Amount { get; set; }
        public string WriteLock { get; set; }
    }

    /// <summary>
    /// Definitions starts null, not empty, so code reading a response that never set it must check
    /// for null before iterating; the same holds for every list in these types.
    /// </summary>
    public class GetRealMoneyPurchaseDefinitionsResponse : NeutronBackendResponse
    {
        public GetRealMoneyPurchaseDefinitionsResponse()
        {
        }

        public List<RealMoneyPurchaseDefinition> Definitions { get; set; }
    }

    public class GetVirtualPurchaseDefinitionsResponse : NeutronBackendResponse
    {
        public GetVirtualPurchaseDefinitionsResponse()
        {
        }

        public List<VirtualPurchaseDefinition> Definitions { get; set; }
    }

    /// <summary>
    /// All three members are strings that start null; ValidateGoogleIapRequest carries PurchaseData
    /// and a signature in place of a receipt and transaction id.
    /// </summary>
    public class ValidateAppleIapRequest : NeutronBackendRequest
    {
        public ValidateAppleIapRequest()
        {
        }

        public string Receipt { get; set; }
        public string ProductId { get; set; }
        public string UnityTransactionId { get; set; }
    }

    /// <summary>
    /// Status is NeutronBackend.StatusString.Valid or NotValid.
    /// </summary>
    public class ValidateAppleIapResponse : NeutronBackendResponse
    {
        public ValidateAppleIapResponse()
        {
        }

        public string Status { get; set; }
        public string ProductId { get; set; }
    }

    public class ValidateAppleIapError : NeutronBackendError
    {
        public ValidateAppleIapError()
        {
        }

        /// <summary>
        /// These flags default to false and are independent, so as far as the type goes more than
        /// one can be true at once; test each flag separately.
        /// </summary>
        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
    }

    public class ValidateGoogleIapRequest : NeutronBackendRequest
    {
        public ValidateGoogleIapRequest()
        {
        }

        public string PurchaseData { get; set; }
        public string PurchaseDataSignature { get; set; }
        public string ProductId { get; set; }
    }

    /// <summary>
    /// Same two string members as ValidateAppleIapResponse; the type does not limit Status to any
    /// set of values.
    /// </summary>
    public class ValidateGoogleIapResponse : NeutronBackendResponse
    {
        public ValidateGoogleIapResponse()
        {
        }

        public string Status { get; set; }
        public string ProductId { get; set; }
    }

    /// <summary>
    /// Same three flags as ValidateAppleIapError, each false until set.
    /// </summary>
    public class ValidateGoogleIapError : NeutronBackendError
    {
        public ValidateGoogleIapError()
        {
        }

        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
    }

    /// <summary>
    /// One player's best score on a leaderboard; Rank counts from 1 at the top, and the ranking pages hold 10 ranks each.
    /// </summary>
    public class LeaderboardScore
    {
        public LeaderboardScore()
        {
        }

        public string NeutronID { get; set; }
        public string DisplayName { get; set; }
        public int Score { get; set; }
        public int Rank { get; set; }
    }

    public class AddScoreResponse : NeutronBackendResponse
    {
        public AddScoreResponse()
        {
        }

        public int Score { get; set; }
        public int Rank { get; set; }
    }

    public class GetPlayerScoreResponse : NeutronBackendResponse
    {
        public GetPlayerScoreResponse()
        {
        }

        public int Score { get; set; }
        public int Rank { get; set; }
        public string Data { get; set; }
    }

    public class GetScoresResponse : NeutronBackendResponse
    {
        public GetScoresResponse()
        {
        }

        public List<LeaderboardScore> Scores { get; set; }
    }

    /// <summary>
    /// RankPage and RankPosition default to 0 when not set; the ten-rank page size is stated on
    /// LeaderboardScore.
    /// </summary>
    public class GetNearRankingRequest : NeutronBackendRequest
    {
        public GetNearRankingRequest()
        {
        }

        public int RankPage { get; set; }
        public int RankPosition { get; set; }
    }

    public class GetNearRankingResponse : NeutronBackendResponse
    {
        public GetNearRankingResponse()
        {
        }

        public List<LeaderboardScore> Ranking { get; set; }
    }

    public class GetNearRankingError : NeutronBackendError
    {
        public GetNearRankingError()
        {
        }

        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
    }

    /// <summary>
    /// Has no members of its own, so it holds only what NeutronBackendRequest holds.
    /// </summary>
    public class GetTopRankingRequest : NeutronBackendRequest
    {
        public GetTopRankingRequest()
        {
        }
    }

    public class GetTopRankingResponse : NeutronBackendResponse
    {
        public GetTopRankingResponse()
        {
        }

        public List<LeaderboardScore> Ranking { get; set; }
    }

    /// <summary>
    /// Unlike the other error types here, it has no InvalidRequest flag, only the two token flags.
    /// </summary>
    public class GetTopRankingError : NeutronBackendError
    {
        public GetTopRankingError()
        {
        }

        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
    }

    public class SendMessageFromPlayerRequest : NeutronBackendRequest
    {
        public SendMessageFromPlayerRequest()
        {
        }

        public string To { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// A message as the recipient lists it; From is the sender's NeutronID.
    /// </summary>
    public class PlayerMessage
    {
        public PlayerMessage()
        {
        }

        public string MessageID { get; set; }
        public string From { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// Read defaults to false, so a message built without setting it counts as unread.
        /// </summary>
        public bool Read { get; set; }
    }

    public class GetMessagesResponse : NeutronBackendResponse
    {
        public GetMessagesResponse()
        {
        }

        public List<PlayerMessage> Messages { get; set; }
    }

    public class GetMessagesError : NeutronBackendError
    {
        public GetMessagesError()
        {
        }

        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
    }

    /// <summary>
    /// Takes the same single MessageID string as DeleteMessageRequest.
    /// </summary>
    public class MarkMessageAsReadRequest : NeutronBackendRequest
    {
        public MarkMessageAsReadRequest()
        {
        }

        public string MessageID { get; set; }
    }

    /// <summary>
    /// Has no members of its own; success carries only what NeutronBackendResponse holds.
    /// </summary>
    public class MarkMessageAsReadResponse : NeutronBackendResponse
    {
        public MarkMessageAsReadResponse()
        {
        }
    }

    /// <summary>
    /// Adds MessageNotFound to the three flags the other message errors share; DeleteMessageError
    /// has the same four.
    /// </summary>
    public class MarkMessageAsReadError : NeutronBackendError
    {
        public MarkMessageAsReadError()
        {
        }

        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
        public bool MessageNotFound { get; set; }
    }

    public class DeleteMessageRequest : NeutronBackendRequest
    {
        public DeleteMessageRequest()
        {
        }

        public string MessageID { get; set; }
    }

    public class DeleteMessageResponse : NeutronBackendResponse
    {
        public DeleteMessageResponse()
        {
        }
    }

    public class DeleteMessageError : NeutronBackendError
    {
        public DeleteMessageError()
        {
        }

        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
        public bool MessageNotFound { get; set; }
    }

    /// <summary>
    /// Has Title and Text like SendMessageFromPlayerRequest but no To member, so it names no
    /// recipient.
    /// </summary>
    public class SendSpecialMessageRequest : NeutronBackendRequest
    {
        public SendSpecialMessageRequest()
        {
        }

        public string Title { get; set; }
        public string Text { get; set; }
    }

    public class SendSpecialMessageResponse : NeutronBackendResponse
    {
        public SendSpecialMessageResponse()
        {
        }

        public string MessageID { get; set; }
    }

    public class SendSpecialMessageError : NeutronBackendError
    {
        public SendSpecialMessageError()
        {
        }

        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
    }

    /// <summary>
    /// Every counter is an int that defaults to 0, so an unset counter holds 0 and the object
    /// cannot tell it apart from a real zero; NeutronID is the only string and starts null.
    /// </summary>
    public class UpdateAdditionalPlayerInfoRequest : NeutronBackendRequest
    {
        public UpdateAdditionalPlayerInfoRequest()
        {
        }

        public string NeutronID { get; set; }
        public int Currency2 { get; set; }
        public int Currency3 { get; set; }
        public int Kills { get; set; }
        public int Deaths { get; set; }
        public int Wins { get; set; }
        public int Games { get; set; }
        public int Score1 { get; set; }
        public int Score2 { get; set; }
    }
}
