/*
 * Defines the data shapes exchanged with a player backend. Request objects go out, response
 * objects come back on success, and error objects come back on failure, each deriving from one of
 * three abstract bases. Every type is a plain holder with a public parameterless constructor and
 * public get/set properties and no logic, so callers work with them only through those properties.
 * Error types inherit a status, a message and two flags from their base and add boolean flags for
 * specific failure causes. Several responses nest helper types such as PurchaseExchange,
 * PlayerInventoryItem and definition records rather than flat fields.
 */
using System.Collections.Generic;

namespace NeutronBackendAPI.JsonObjects
{
    #region Abstract Class
    /// <summary>
    /// Marker base for success payloads; it declares no members, so its only use is giving every
    /// response a common type.
    /// </summary>
    public abstract class NeutronBackendResponse
    {
        /// <summary>
        /// Protected, so only derived response classes can invoke it.
        /// </summary>
        protected NeutronBackendResponse()
        {
        }
    }
    /// <summary>
    /// Marker base for payloads sent to the backend; like the response base it declares no members.
    /// </summary>
    public abstract class NeutronBackendRequest
    {
        protected NeutronBackendRequest()
        {
        }
    }
    /// <summary>
    /// Shared part of every failure payload, which each specific error class extends with its own
    /// cause flags. On a fresh instance the int is 0, the string null and both bools false, so an
    /// unset status reads the same as a real zero.
    /// </summary>
    public abstract class NeutronBackendError
    {
        protected NeutronBackendError()
        {
        }

        /// <summary>
        /// Any int is accepted; nothing here restricts the range of values.
        /// </summary>
        public int ErrorStatus { get; set; }
        public string ErrorMessage { get; set; }
        /// <summary>
        /// TemporaryServiceError and Unexpected are independent bools, so nothing here stops both
        /// from being true at once.
        /// </summary>
        public bool TemporaryServiceError { get; set; }
        public bool Unexpected { get; set; }
    }
    #endregion

    #region Get Player Info
    /// <summary>
    /// Identifies the player only by NeutronID, which stays null until set.
    /// </summary>
    public class GetAdditionalPlayerInfoRequest : NeutronBackendRequest
    {
        public GetAdditionalPlayerInfoRequest()
        {
        }
        public string NeutronID { get; set; }
    }

    /// <summary>
    /// Flat set of profile counters: three currency ints, match statistics, two scores, ranking
    /// placement and two inventory ints. All ints default to 0 and IsInTopRank to false, so a value
    /// that is never assigned reads the same as a genuine zero.
    /// </summary>
    public class GetAdditionalPlayerInfoResponse : NeutronBackendResponse
    {
        public GetAdditionalPlayerInfoResponse()
        {
        }
        public string DisplayName { get; set; }
        public int Currency1 { get; set; }
        public int Currency2 { get; set; }
        public int Currency3 { get; set; }
        public int Kills { get; set; }
        public int Deaths { get; set; }
        public int Wins { get; set; }
        public int Games { get; set; }
        public int Score1 { get; set; }
        public int Score2 { get; set; }
        /// <summary>
        /// IsInTopRank, RankPage and RankPosition are independent properties; nothing here ties
        /// page and position to the flag, so readers decide how to treat them when the flag is
        /// false.
        /// </summary>
        public bool IsInTopRank { get; set; }
        public int RankPage { get; set; }
        public int RankPosition { get; set; }
        public int Inventory1 { get; set; }
        public int Inventory2 { get; set; }
    }

    /// <summary>
    /// Adds flags for an expired access token, an invalid access token and a malformed request. The
    /// same three flags reappear on many other error classes as separately declared properties, not
    /// through a shared base, so renaming one does not rename the others.
    /// </summary>
    public class GetAdditionalPlayerInfoError : NeutronBackendError
    {
        public GetAdditionalPlayerInfoError()
        {
        }
        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
    }
    #endregion

    #region Update Player Info
    /// <summary>
    /// Carries the same fifteen properties as GetAdditionalPlayerInfoResponse but is a separate
    /// class, so adding or renaming a field in one leaves the other unchanged.
    /// </summary>
    public class UpdateAdditionalPlayerInfoResponse : NeutronBackendResponse
    {
        public UpdateAdditionalPlayerInfoResponse()
        {
        }

        public string DisplayName { get; set; }
        public int Currency1 { get; set; }
        public int Currency2 { get; set; }
        public int Currency3 { get; set; }
        public int Kills { get; set; }
        public int Deaths { get; set; }
        public int Wins { get; set; }
        public int Games { get; set; }
        public int Score1 { get; set; }
        public int Score2 { get; set; }
        public bool IsInTopRank { get; set; }
        public int RankPage { get; set; }
        public int RankPosition { get; set; }
        public int Inventory1 { get; set; }
        public int Inventory2 { get; set; }
    }
    /// <summary>
    /// Same three token and request flags as the get-info error, declared again rather than
    /// inherited.
    /// </summary>
    public class UpdateAdditionalPlayerInfoError : NeutronBackendError
    {
        public UpdateAdditionalPlayerInfoError()
        {
        }

        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
    }
    #endregion

    /// <summary>
    /// Returns a NeutronID together with a NeutronSecret; the email and user-name log-in responses
    /// carry the same pair, while LogInUsingNeutronIDResponse carries only the secret.
    /// </summary>
    public class CreatePlayerResponse : NeutronBackendResponse
    {
        public CreatePlayerResponse()
        {
        }

        public string NeutronID { get; set; }
        public string NeutronSecret { get; set; }
    }

    /// <summary>
    /// Separates a taken email from a taken user name, an invalid game token and a malformed
    /// request; the flags are independent bools, so any combination may be set.
    /// </summary>
    public class CreatePlayerError : NeutronBackendError
    {
        public CreatePlayerError()
        {
        }

        public bool EmailTaken { get; set; }
        public bool InvalidGameToken { get; set; }
        public bool InvalidRequest { get; set; }
        public bool UserNameTaken { get; set; }
    }

    public class LogInUsingEmailResponse : NeutronBackendResponse
    {
        public LogInUsingEmailResponse()
        {
        }

        public string NeutronID { get; set; }
        public string NeutronSecret { get; set; }
    }

    /// <summary>
    /// The three log-in error classes declare an identical flag set (credentials, game token,
    /// request, limit), yet they are distinct types with no shared base beyond NeutronBackendError,
    /// so code handling them must address each type separately.
    /// </summary>
    public class LogInUsingEmailError : NeutronBackendError
    {
        public LogInUsingEmailError()
        {
        }

        public bool InvalidCredentials { get; set; }
        public bool InvalidGameToken { get; set; }
        public bool InvalidRequest { get; set; }
        public bool LimitReached { get; set; }
    }

    /// <summary>
    /// Only the secret is returned here, unlike the email and user-name log-ins, which also return
    /// NeutronID.
    /// </summary>
    public class LogInUsingNeutronIDResponse : NeutronBackendResponse
    {
        public LogInUsingNeutronIDResponse()
        {
        }

        public string NeutronSecret { get; set; }
    }

    public class LogInUsingNeutronIDError : NeutronBackendError
    {
        public LogInUsingNeutronIDError()
        {
        }

        public bool InvalidCredentials { get; set; }
        public bool InvalidGameToken { get; set; }
        public bool InvalidRequest { get; set; }
        public bool LimitReached { get; set; }
    }

    public class LogInUsingUserNameResponse : NeutronBackendResponse
    {
        public LogInUsingUserNameResponse()
        {
        }

        public string NeutronID { get; set; }
        public string NeutronSecret { get; set; }
    }

    public class LogInUsingUserNameError : NeutronBackendError
    {
        public LogInUsingUserNameError()
        {
        }

        public bool InvalidCredentials { get; set; }
        public bool InvalidGameToken { get; set; }
        public bool InvalidRequest { get; set; }
        public bool LimitReached { get; set; }
    }

    /// <summary>
    /// Log-out carries no data in its request or response; only its error adds a flag,
    /// InvalidRequest.
    /// </summary>
    public class LogOutRequest : NeutronBackendRequest
    {
        public LogOutRequest()
        {
        }
    }

    public class LogOutResponse : NeutronBackendResponse
    {
        public LogOutResponse()
        {
        }
    }

    public class LogOutError : NeutronBackendError
    {
        public LogOutError()
        {
        }

        public bool InvalidRequest { get; set; }
    }

    /// <summary>
    /// Sends the current and the new password together; both strings default to null.
    /// </summary>
    public class ChangePasswordRequest : NeutronBackendRequest
    {
        public ChangePasswordRequest()
        {
        }

        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
    }

    public class ChangePasswordResponse : NeutronBackendResponse
    {
        public ChangePasswordResponse()
        {
        }
    }

    public class ChangePasswordError : NeutronBackendError
    {
        public ChangePasswordError()
        {
        }

        public bool InvalidCredentials { get; set; }
        public bool InvalidRequest { get; set; }
    }

    /// <summary>
    /// Requires the password alongside the new address. The response echoes NewEmail back, and the
    /// error separates EmailTaken from InvalidCredentials.
    /// </summary>
    public class ChangeEmailRequest : NeutronBackendRequest
    {
        public ChangeEmailRequest()
        {
        }

        public string Password { get; set; }
        public string NewEmail { get; set; }
    }

    public class ChangeEmailResponse : NeutronBackendResponse
    {
        public ChangeEmailResponse()
        {
        }

        public string NewEmail { get; set; }
    }

    public class ChangeEmailError : NeutronBackendError
    {
        public ChangeEmailError()
        {
        }

        public bool EmailTaken { get; set; }
        public bool InvalidCredentials { get; set; }
        public bool InvalidRequest { get; set; }
    }

    /// <summary>
    /// Identifies the account by Email plus a GameTitle rather than by NeutronID; NotFound is the
    /// only cause flag in its error that is specific to this operation.
    /// </summary>
    public class ResetPasswordRequest : NeutronBackendRequest
    {
        public ResetPasswordRequest()
        {
        }

        public string GameTitle { get; set; }
        public string Email { get; set; }
    }

    public class ResetPasswordResponse : NeutronBackendResponse
    {
        public ResetPasswordResponse()
        {
        }
    }

    public class ResetPasswordError : NeutronBackendError
    {
        public ResetPasswordError()
        {
        }

        public bool NotFound { get; set; }
        public bool InvalidRequest { get; set; }
    }

    /// <summary>
    /// Keys lists which balances to fetch and defaults to null rather than to an empty list.
    /// </summary>
    public class GetCurrencyBalanceRequest : NeutronBackendRequest
    {
        public GetCurrencyBalanceRequest()
        {
        }

        public List<string> Keys { get; set; }
    }

    public class GetCurrencyBalanceResponse : NeutronBackendResponse
    {
        public GetCurrencyBalanceResponse()
        {
        }

        public List<CurrencyBalance> Balances { get; set; }
    }

    public class GetCurrencyBalanceError : NeutronBackendError
    {
        public GetCurrencyBalanceError()
        {
        }

        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
    }

    /// <summary>
    /// Names one balance by Key and gives an Amount and a WriteLock string.
    /// AddCurrencyBalanceRequest has exactly the same three properties, so only the chosen type
    /// tells the two operations apart.
    /// </summary>
    public class SetCurrencyBalanceRequest : NeutronBackendRequest
    {
        public SetCurrencyBalanceRequest()
        {
        }

        public string Key { get; set; }
        /// <summary>
        /// Amount is a signed int, so nothing at this level rules out a negative value.
        /// </summary>
        public int Amount { get; set; }
        public string WriteLock { get; set; }
    }

    /// <summary>
    /// Seven independent flags, identical in name and number to those of AddCurrencyBalanceError.
    /// </summary>
    public class SetCurrencyBalanceError : NeutronBackendError
    {
        public SetCurrencyBalanceError()
        {
        }

        public bool CurrencyBalanceWriteConflict { get; set; }
        public bool CurrencyItemNotFound { get; set; }
        public bool CurrencyMaximumExceeded { get; set; }
        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
        public bool MethodDisabled { get; set; }
    }

    public class AddCurrencyBalanceRequest : NeutronBackendRequest
    {
        public AddCurrencyBalanceRequest()
        {
        }

        public string Key { get; set; }
        public int Amount { get; set; }
        public string WriteLock { get; set; }
    }

    public class AddCurrencyBalanceError : NeutronBackendError
    {
        public AddCurrencyBalanceError()
        {
        }

        public bool CurrencyBalanceWriteConflict { get; set; }
        public bool CurrencyItemNotFound { get; set; }
        public bool CurrencyMaximumExceeded { get; set; }
        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
        public bool MethodDisabled { get; set; }
    }

    /// <summary>
    /// Takes no parameters. The matching error declares only the two token flags and, unlike most
    /// errors here, no InvalidRequest.
    /// </summary>
    public class GetInventoryRequest : NeutronBackendRequest
    {
        public GetInventoryRequest()
        {
        }
    }

    public class GetInventoryResponse : NeutronBackendResponse
    {
        public GetInventoryResponse()
        {
        }

        public List<PlayerInventoryItem> Items { get; set; }
    }

    /// <summary>
    /// One inventory entry as returned in GetInventoryResponse. ItemID, Key and WriteLock are the
    /// same three strings that RemoveInventoryItemRequest takes, so an entry read here supplies
    /// every field a removal request declares.
    /// </summary>
    public class PlayerInventoryItem
    {
        public PlayerInventoryItem()
        {
        }

        public string ItemID { get; set; }
        public string Key { get; set; }
        public string Name { get; set; }
        public string InstanceData { get; set; }
        public string WriteLock { get; set; }
    }

    public class GetInventoryError : NeutronBackendError
    {
        public GetInventoryError()
        {
        }

        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
    }

    /// <summary>
    /// Sends a Key, InstanceData and an ItemID. The response returns an ItemID and a WriteLock, the
    /// same kinds of string that a later RemoveInventoryItemRequest takes.
    /// </summary>
    public class AddInventoryItemRequest : NeutronBackendRequest
    {
        public AddInventoryItemRequest()
        {
        }

        public string Key { get; set; }
        public string InstanceData { get; set; }
        public string ItemID { get; set; }
    }

    public class AddInventoryItemResponse : NeutronBackendResponse
    {
        public AddInventoryItemResponse()
        {
        }

        public string ItemID { get; set; }
        public string WriteLock { get; set; }
    }

    /// <summary>
    /// InventoryItemExists and InventoryItemNotFound are separate bools, so a reader must check
    /// each rather than infer one from the other.
    /// </summary>
    public class AddInventoryItemError : NeutronBackendError
    {
        public AddInventoryItemError()
        {
        }

        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
        public bool InventoryItemExists { get; set; }
        public bool InventoryItemNotFound { get; set; }
        public bool MethodDisabled { get; set; }
    }

    public class RemoveInventoryItemRequest : NeutronBackendRequest
    {
        public RemoveInventoryItemRequest()
        {
        }

        public string ItemID { get; set; }
        public string WriteLock { get; set; }
        public string Key { get; set; }
    }

    public class RemoveInventoryItemResponse : NeutronBackendResponse
    {
        public RemoveInventoryItemResponse()
        {
        }
    }

    /// <summary>
    /// InventoryWriteConflict is the inventory counterpart of the currency errors'
    /// CurrencyBalanceWriteConflict; in both cases the matching request carries a WriteLock.
    /// </summary>
    public class RemoveInventoryItemError : NeutronBackendError
    {
        public RemoveInventoryItemError()
        {
        }

        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
        public bool InventoryItemNotFound { get; set; }
        public bool InventoryWriteConflict { get; set; }
        public bool MethodDisabled { get; set; }
    }

    /// <summary>
    /// Names a purchase by Key and passes a list of ItemIDs; the response reports both sides of the
    /// trade as two PurchaseExchange objects.
    /// </summary>
    public class MakeVirtualPurchaseRequest : NeutronBackendRequest
    {
        public MakeVirtualPurchaseRequest()
        {
        }

        public string Key { get; set; }
        public List<string> ItemIDs { get; set; }
    }

    public class MakeVirtualPurchaseResponse : NeutronBackendResponse
    {
        public MakeVirtualPurchaseResponse()
        {
        }

        public PurchaseExchange Costs { get; set; }
        public PurchaseExchange Rewards { get; set; }
    }

    /// <summary>
    /// Groups the currency and inventory movements of one side of an exchange. Both lists stay null
    /// unless set, so readers should not assume an empty list.
    /// </summary>
    public class PurchaseExchange
    {
        public PurchaseExchange()
        {
        }

        public List<PurchaseCurrencyExchange> Currencies { get; set; }
        public List<PurchaseInventoryExchange> Items { get; set; }
    }

    /// <summary>
    /// Flat entry holding a Name, a Key and an int Amount, unlike the definition records, which
    /// embed a whole CurrencyDefinition.
    /// </summary>
    public class PurchaseCurrencyExchange
    {
        public PurchaseCurrencyExchange()
        {
        }

        public string Name { get; set; }
        public string Key { get; set; }
        public int Amount { get; set; }
    }

    /// <summary>
    /// Like the currency entry but with ItemIDs listing the concrete items involved; Amount and the
    /// length of ItemIDs are separate fields, and nothing here keeps them equal.
    /// </summary>
    public class PurchaseInventoryExchange
    {
        public PurchaseInventoryExchange()
        {
        }

        public string Name { get; set; }
        public string Key { get; set; }
        public int Amount { get; set; }
        public List<string> ItemIDs { get; set; }
    }

    /// <summary>
    /// PurchaseCostsNotMet and PurchaseItemNotFound are the purchase-specific causes; the other
    /// three flags match the token and request flags found elsewhere.
    /// </summary>
    public class MakeVirtualPurchaseError : NeutronBackendError
    {
        public MakeVirtualPurchaseError()
        {
        }

        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
        public bool PurchaseCostsNotMet { get; set; }
        public bool PurchaseItemNotFound { get; set; }
    }

    /// <summary>
    /// Carries the Receipt, the ProductId and a UnityTransactionId alongside the purchase Key. The
    /// Google variant instead sends PurchaseData with its signature and has no transaction id.
    /// </summary>
    public class RedeemAppleIapRequest : NeutronBackendRequest
    {
        public RedeemAppleIapRequest()
        {
        }

        public string Key { get; set; }
        public string Receipt { get; set; }
        public string ProductId { get; set; }
        public string UnityTransactionId { get; set; }
    }

    /// <summary>
    /// Redeemed and Status report the outcome. AppStore holds the store's own response code,
    /// message and receipt data, a block the Google response does not have.
    /// </summary>
    public class RedeemAppleIapResponse : NeutronBackendResponse
    {
        public RedeemAppleIapResponse()
        {
        }

        public bool Redeemed { get; set; }
        public string Status { get; set; }
        public AppStore AppStore { get; set; }
        public PurchaseExchange Rewards { get; set; }
        public string ProductId { get; set; }
    }

    public class AppStore
    {
        public AppStore()
        {
        }

        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public string ReceiptData { get; set; }
    }

    /// <summary>
    /// Nine flags, including two about the validation service being unreachable or answering
    /// invalidly; the Google error lacks those two and so has seven.
    /// </summary>
    public class RedeemAppleIapError : NeutronBackendError
    {
        public RedeemAppleIapError()
        {
        }

        public bool ExpiredConnectAccessToken { get; set; }
        public bool IapConfigurationNotSpecified { get; set; }
        public bool IapValidationServiceResponseInvalid { get; set; }
        public bool IapValidationServiceUnreachable { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
        public bool ProductIdMismatch { get; set; }
        public bool ProductIdNotDefined { get; set; }
        public bool PurchaseItemNotFound { get; set; }
    }

    public class RedeemGoogleIapRequest : NeutronBackendRequest
    {
        public RedeemGoogleIapRequest()
        {
        }

        public string Key { get; set; }
        public string PurchaseData { get; set; }
        public string PurchaseDataSignature { get; set; }
        public string ProductId { get; set; }
    }

    public class RedeemGoogleIapResponse : NeutronBackendResponse
    {
        public RedeemGoogleIapResponse()
        {
        }

        public bool Redeemed { get; set; }
        public string Status { get; set; }
        public PurchaseExchange Rewards { get; set; }
        public string ProductId { get; set; }
    }

    public class RedeemGoogleIapError : NeutronBackendError
    {
        public RedeemGoogleIapError()
        {
        }

        public bool ExpiredConnectAccessToken { get; set; }
        public bool IapConfigurationNotSpecified { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
        public bool ProductIdMismatch { get; set; }
        public bool ProductIdNotDefined { get; set; }
        public bool PurchaseItemNotFound { get; set; }
    }

    /// <summary>
    /// Page is an int defaulting to 0 and Tags defaults to null, so a request built without setting
    /// them sends those defaults.
    /// </summary>
    public class GetRealMoneyPurchaseDefinitionsRequest : NeutronBackendRequest
    {
        public GetRealMoneyPurchaseDefinitionsRequest()
        {
        }

        public string Key { get; set; }
        public List<string> Tags { get; set; }
        public int Page { get; set; }
    }

    /// <summary>
    /// One real-money product with separate platform IDs for Amazon, Google and iOS, and the
    /// rewards it grants as a PurchaseExchangeDefinition.
    /// </summary>
    public class RealMoneyPurchaseDefinition
    {
        public RealMoneyPurchaseDefinition()
        {
        }

        public string Key { get; set; }
        public string Name { get; set; }
        public List<string> Tags { get; set; }
        public string CustomData { get; set; }
        public string AmazonID { get; set; }
        public string GoogleID { get; set; }
        public string IosID { get; set; }
        public PurchaseExchangeDefinition Rewards { get; set; }
    }

    /// <summary>
    /// Definition-side counterpart of PurchaseExchange. Each entry wraps a full CurrencyDefinition
    /// or InventoryDefinition plus an Amount instead of the flat Name and Key used by
    /// PurchaseExchange entries.
    /// </summary>
    public class PurchaseExchangeDefinition
    {
        public PurchaseExchangeDefinition()
        {
        }

        public List<PurchaseCurrencyExchangeDefinition> Currencies { get; set; }
        public List<PurchaseInventoryExchangeDefinition> Items { get; set; }
    }

    public class PurchaseCurrencyExchangeDefinition
    {
        public PurchaseCurrencyExchangeDefinition()
        {
        }

        public CurrencyDefinition ItemDefinition { get; set; }
        public int Amount { get; set; }
    }

    public class PurchaseInventoryExchangeDefinition
    {
        public PurchaseInventoryExchangeDefinition()
        {
        }

        public InventoryDefinition ItemDefinition { get; set; }

        public int Amount { get; set; }
    }

    /// <summary>
    /// Initial and Max are plain ints, and nothing here checks that Initial is at most Max.
    /// </summary>
    public class CurrencyDefinition
    {
        public CurrencyDefinition()
        {
        }

        public string Key { get; set; }
        public string Name { get; set; }
        public List<string> Tags { get; set; }
        public string CustomData { get; set; }
        public int Initial { get; set; }
        public int Max { get; set; }
    }

    /// <summary>
    /// Unlike CurrencyDefinition, it has an InitialAllocation and no maximum.
    /// </summary>
    public class InventoryDefinition
    {
        public InventoryDefinition()
        {
        }

        public string Key { get; set; }
        public string Name { get; set; }
        public List<string> Tags { get; set; }
        public string CustomData { get; set; }
        public int InitialAllocation { get; set; }
    }

    public class GetRealMoneyPurchaseDefinitionsError : NeutronBackendError
    {
        public GetRealMoneyPurchaseDefinitionsError()
        {
        }

        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
    }

    public class GetVirtualPurchaseDefinitionsRequest : NeutronBackendRequest
    {
        public GetVirtualPurchaseDefinitionsRequest()
        {
        }

        public string Key { get; set; }
        public List<string> Tags { get; set; }
        public int Page { get; set; }
    }

    /// <summary>
    /// Same shape as RealMoneyPurchaseDefinition without the platform IDs, and with Costs added
    /// beside Rewards.
    /// </summary>
    public class VirtualPurchaseDefinition
    {
        public VirtualPurchaseDefinition()
        {
        }

        public string Key { get; set; }
        public string Name { get; set; }
        public List<string> Tags { get; set; }
        public string CustomData { get; set; }
        public PurchaseExchangeDefinition Costs { get; set; }
        public PurchaseExchangeDefinition Rewards { get; set; }
    }

    public class GetVirtualPurchaseDefinitionsError : NeutronBackendError
    {
        public GetVirtualPurchaseDefinitionsError()
        {
        }

        public bool ExpiredConnectAccessToken { get; set; }

        public bool InvalidConnectAccessToken { get; set; }

        public bool InvalidRequest { get; set; }
    }

    /// <summary>
    /// Sends an int Score for the leaderboard named by Key, plus a free-form Data string.
    /// </summary>
    public class AddScoreRequest : NeutronBackendRequest
    {
        public AddScoreRequest()
        {
        }

        public int Score { get; set; }
        public string Key { get; set; }
        public string Data { get; set; }
    }

    public class AddScoreError : NeutronBackendError
    {
        public AddScoreError()
        {
        }

        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
        public bool LeaderboardCouldNotBeFound { get; set; }
        public bool MethodDisabled { get; set; }
    }

    public class GetPlayerScoreRequest : NeutronBackendRequest
    {
        public GetPlayerScoreRequest()
        {
        }

        public string Key { get; set; }
    }

    /// <summary>
    /// LeaderboardScoreCouldNotBeFound sits beside LeaderboardCouldNotBeFound, so a missing entry
    /// is reported apart from a missing leaderboard.
    /// </summary>
    public class GetPlayerScoreError : NeutronBackendError
    {
        public GetPlayerScoreError()
        {
        }

        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
        public bool LeaderboardCouldNotBeFound { get; set; }
        public bool LeaderboardScoreCouldNotBeFound { get; set; }
    }

    /// <summary>
    /// Pages through the leaderboard named by Key with the same int Page, defaulting to 0, that the
    /// definition requests use.
    /// </summary>
    public class GetScoresRequest : NeutronBackendRequest
    {
        public GetScoresRequest()
        {
        }

        public string Key { get; set; }
        public int Page { get; set; }
    }

    public class GetScoresError : NeutronBackendError
    {
        public GetScoresError()
        {
        }

        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
        public bool LeaderboardCouldNotBeFound { get; set; }
    }

    /// <summary>
    /// Attachment for a message: currency amounts by Key plus a list of item IDs. Both lists
    /// default to null.
    /// </summary>
    public class MessageTransfer
    {
        public MessageTransfer()
        {
        }

        public List<MessageSendCurrency> Currencies { get; set; }
        public List<string> ItemIDs { get; set; }
    }

    public class MessageSendCurrency
    {
        public MessageSendCurrency()
        {
        }

        public string Key { get; set; }
        public int Amount { get; set; }
    }

    public class SendMessageFromPlayerResponse : NeutronBackendResponse
    {
        public SendMessageFromPlayerResponse()
        {
        }

        public string MessageID { get; set; }
    }

    /// <summary>
    /// PlayerNotFound and PurchaseCostsNotMet are the send-specific causes; the latter has the same
    /// name as the virtual-purchase error flag but is a separate property.
    /// </summary>
    public class SendMessageFromPlayerError : NeutronBackendError
    {
        public SendMessageFromPlayerError()
        {
        }

        public bool CurrencyItemNotFound { get; set; }
        public bool ExpiredConnectAccessToken { get; set; }
        public bool InvalidConnectAccessToken { get; set; }
        public bool InvalidRequest { get; set; }
        public bool MethodDisabled { get; set; }
        public bool PlayerNotFound { get; set; }
        public bool PurchaseCostsNotMet { get; set; }
    }

    /// <summary>
    /// Page and Since are ints defaulting to 0, the four bools default to false and Tags to null,
    /// so a request built without setting them sends those defaults.
    /// </summary>
    public class GetMessagesRequest : NeutronBackendRequest
    {
        public GetMessagesRequest()
        {
        }

        public int Page { get; set; }
        public int Since { get; set; }
        public bool UnreadOnly { get; set; }
        public List<string> Tags { get; set; }
        public bool FullMessages { get; set; }
        public bool MarkAsRead { get; set; }
    }
}
