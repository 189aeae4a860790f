/*
 * Static client facade over a request provider. Each public call builds a typed request object and
 * records it, with the current request counter, in a pending list for that endpoint. It then
 * serializes the request to JSON with LitJson, RSA-encrypts it if configured, and posts it to a
 * fixed relative route through the IRequestable created in Awake. On reply, the endpoint's
 * OnResponse wrapper finds and removes the matching pending entry by ID, turns non-2xx codes into
 * an error object, and otherwise parses the body's success flag to choose the success or error
 * callback. Awake must run on one instance first, because every static path reads the singleton
 * and provider it sets.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using BackendAPI;
using NeutronBackendAPI.JsonObjects;
using LitJson;

namespace NeutronBackendAPI
{
    /// <summary>
    /// Only one live instance is kept (see Awake). Static code reads the inspector fields below
    /// through thisNeutronBackend, so they must be set on the instance that survives.
    /// </summary>
    public class NeutronBackend : MonoBehaviour
    {
        /// <summary>
        /// Read only once, when Awake passes it to the Backend constructor, so changing it
        /// afterwards does not reach the provider already built.
        /// </summary>
        public string ServerIP; // Custom Server.

        /// <summary>
        /// Passed to Backend in Awake. It is also checked here to log the plain request JSON before
        /// encryption and the response JSON after decryption.
        /// </summary>
        public bool DebugActive;

        //*********************MODIFY THIS (ENCRYPTION BETWEEN CLIENT AND SERVER)**********************//

        public string RSAEncryptionPublicXML;
        /// <summary>
        /// When true, PerformRequest replaces each request's JSON with the output of
        /// JsonEncrypter.EncryptJson using RSAEncryptionPublicXML, so the server receives only the
        /// encrypted form.
        /// </summary>
        public bool UseJsonEncryption;

        /// <summary>
        /// Key string handed to JsonEncrypter.DecryptJson in ParseServerResponse; it is read only
        /// while UseJsonDecryption is true.
        /// </summary>
        public string RSADecryptionPrivateXML;
        /// <summary>
        /// When true, ParseServerResponse decrypts each 2xx response body before LitJson parses it.
        /// Non-2xx bodies are never decrypted, because OnResponse returns before parsing them.
        /// </summary>
        public bool UseJsonDecryption;

        //*********************************************************************************************//

        // Static variables have to be modified from NeutronBackend.cs.
        static bool useRequestQueue = true;
        /// <summary>
        /// useRequestQueue, maintainSession and useClientHeader are read only once, as Backend
        /// constructor arguments in Awake. Editing them later changes nothing for the existing
        /// provider.
        /// </summary>
        static bool maintainSession = true;
        static bool useClientHeader = false;
        /// <summary>
        /// Checked only by StoreNeutronCredentials; ClearNeutronCredentials and both getters ignore
        /// it.
        /// </summary>
        static bool storeNeutronCredentials = true;

        /// <summary>
        /// Created in Awake and shared by every static call. OnResponseLogOut casts it to Backend,
        /// so it must stay a Backend for that cast to succeed.
        /// </summary>
        static IRequestable backendProvider; // Deal with the provider

        /// <summary>
        /// Request ID source. Each public call stamps its pending entry with the current value;
        /// PerformRequest then sends that same value and increments it. Example: the first call
        /// after Awake stores 0 and sends 0, leaving the counter at 1. No other request may be
        /// issued between those two steps, or stored and sent IDs would differ.
        /// </summary>
        static int requestCounter = 0;
        /// <summary>
        /// Set to this instance in Awake and handed to Backend as its MonoBehaviour host.
        /// </summary>
        MonoBehaviour coroutineObject;

        #region pendingLists

        /// <summary>
        /// One static list per endpoint holds callbacks awaiting a reply. The public method adds an
        /// entry before the request is sent, and GetRequestInfo removes it when the reply with the
        /// same ID arrives. Typed lists let OnResponse give callbacks their exact request, response
        /// and error types. A reply whose ID is not in the list is only logged.
        /// </summary>
        static List<NeutronRequestCreatePlayer> pendingRequestsCreatePlayer =
            new List<NeutronRequestCreatePlayer>();

        static List<NeutronRequestLogInUsingEmail> pendingRequestsLogInUsingEmail =
            new List<NeutronRequestLogInUsingEmail>();

        static List<NeutronRequestLogInUsingNeutronID> pendingRequestsLogInUsingNeutronID =
            new List<NeutronRequestLogInUsingNeutronID>();

        static List<NeutronRequestLogInUsingUserName> pendingRequestsLogInUsingUserName =
            new List<NeutronRequestLogInUsingUserName>();

        /// <summary>
        /// Like every other list, LogOut entries are not cleared by Awake or by DropSession, only
        /// by a matching reply.
        /// </summary>
        static List<NeutronRequestLogOut> pendingRequestsLogOut =
            new List<NeutronRequestLogOut>();

        static List<NeutronRequestChangeEmail> pendingRequestsChangeEmail
            = new List<NeutronRequestChangeEmail>();

        static List<NeutronRequestChangePassword> pendingRequestsChangePassword =
            new List<NeutronRequestChangePassword>();

        static List<NeutronRequestResetPassword> pendingRequestsResetPassword =
            new List<NeutronRequestResetPassword>();

        static List<NeutronRequestGetCurrencyBalance> pendingRequestsGetCurrencyBalance =
            new List<NeutronRequestGetCurrencyBalance>();

        static List<NeutronRequestSetCurrencyBalance> pendingRequestsSetCurrencyBalance =
            new List<NeutronRequestSetCurrencyBalance>();

        static List<NeutronRequestAddCurrencyBalance> pendingRequestsAddCurrencyBalance =
            new List<NeutronRequestAddCurrencyBalance>();

        static List<NeutronRequestGetInventory> pendingRequestsGetInventory =
            new List<NeutronRequestGetInventory>();

        static List<NeutronRequestAddInventoryItem> pendingRequestsAddInventoryItem =
            new List<NeutronRequestAddInventoryItem>();

        static List<NeutronRequestRemoveInventoryItem> pendingRequestsRemoveInventoryItem =
            new List<NeutronRequestRemoveInventoryItem>();

        static List<NeutronRequestMakeVirtualPurchase> pendingRequestsMakeVirtualPurchase =
            new List<NeutronRequestMakeVirtualPurchase>();

        /// <summary>
        /// Redeem and Validate lists are separate, so a redeem reply can never be matched against a
        /// validate entry even if IDs were reused.
        /// </summary>
        static List<NeutronRequestRedeemAppleIap> pendingRequestsRedeemAppleIap =
            new List<NeutronRequestRedeemAppleIap>();

        static List<NeutronRequestRedeemGoogleIap> pendingRequestsRedeemGoogleIap =
            new List<NeutronRequestRedeemGoogleIap>();

        static List<NeutronRequestGetRealMoneyPurchaseDefinitions> pendingRequestsGetRealMoneyPurchaseDefinitions =
            new List<NeutronRequestGetRealMoneyPurchaseDefinitions>();

        static List<NeutronRequestGetVirtualPurchaseDefinitions> pendingRequestsGetVirtualPurchaseDefinitions =
            new List<NeutronRequestGetVirtualPurchaseDefinitions>();

        static List<NeutronRequestAddScore> pendingRequestsAddScore =
            new List<NeutronRequestAddScore>();

        static List<NeutronRequestGetPlayerScore> pendingRequestsGetPlayerScore =
            new List<NeutronRequestGetPlayerScore>();

        static List<NeutronRequestGetScores> pendingRequestsGetScores =
            new List<NeutronRequestGetScores>();

        static List<NeutronRequestSendMessageFromPlayer> pendingRequestsSendMessageFromPlayer =
            new List<NeutronRequestSendMessageFromPlayer>();

        static List<NeutronRequestGetMessages> pendingRequestsGetMessages =
            new List<NeutronRequestGetMessages>();

        static List<NeutronRequestMarkMessageAsRead> pendingRequestsMarkMessageAsRead =
            new List<NeutronRequestMarkMessageAsRead>();

        static List<NeutronRequestDeleteMessage> pendingRequestsDeleteMessage =
            new List<NeutronRequestDeleteMessage>();

        static List<NeutronRequestValidateAppleIap> pendingRequestsValidateAppleIap =
            new List<NeutronRequestValidateAppleIap>();

        static List<NeutronRequestValidateGoogleIap> pendingRequestsValidateGoogleIap =
            new List<NeutronRequestValidateGoogleIap>();

        static List<NeutronRequestSendSpecialMessage> pendingRequestsSendSpecialMessage =
            new List<NeutronRequestSendSpecialMessage>();

        static List<NeutronRequestGetAdditionalPlayerInfo> pendingRequestsGetAdditionalPlayerInfo =
            new List<NeutronRequestGetAdditionalPlayerInfo>();

        static List<NeutronRequestUpdateAdditionalPlayerInfo> pendingRequestsUpdateAdditionalPlayerInfo =
            new List<NeutronRequestUpdateAdditionalPlayerInfo>();

        static List<NeutronRequestGetNearRanking> pendingRequestsGetNearRanking =
            new List<NeutronRequestGetNearRanking>();

        static List<NeutronRequestGetTopRanking> pendingRequestsGetTopRanking =
            new List<NeutronRequestGetTopRanking>();

        #endregion

        #region CE_CBC_routes

        /// <summary>
        /// Relative routes, one per public method. PerformRequest sends every one of them with
        /// RequestMethod.POST to the provider built around ServerIP.
        /// </summary>
        const string relativeURLCreatePlayer = "/player/create";
        const string relativeURLLogInUsingEmail = "/player/loginusingemail";
        const string relativeURLLogInUsingNeutronID = "/player/loginusingneutronid";
        const string relativeURLLogInUsingUserName = "/player/loginusingusername";
        const string relativeURLLogOut = "/player/logout";
        const string relativeURLChangeEmail = "/player/changeemail";
        const string relativeURLChangePassword = "/player/changepassword";
        const string relativeURLResetPassword = "/player/resetpassword";
        const string relativeURLGetCurrencyBalance = "/currency/getbalance";
        const string relativeURLSetCurrencyBalance = "/currency/setbalance";
        const string relativeURLAddCurrencyBalance = "/currency/add";
        const string relativeURLGetInventory = "/inventory/get";
        const string relativeURLAddInventoryItem = "/inventory/additem";
        const string relativeURLRemoveInventoryItem = "/inventory/removeitem";
        const string relativeURLMakeVirtualPurchase = "/purchase/makevirtual";
        const string relativeURLRedeemAppleIap = "/iap/redeemapple";
        const string relativeURLRedeemGoogleIap = "/iap/redeemgoogle";
        const string relativeURLValidateAppleIap = "/iap/validateapple";
        const string relativeURLValidateGoogleIap = "/iap/validategoogle";
        const string relativeURLGetRealMoneyPurchaseDefinitions = "/definition/getrealmoneypurchase";
        const string relativeURLGetVirtualPurchaseDefinitions = "/definition/getvirtualpurchase";
        const string relativeURLAddScore = "/score/add";
        const string relativeURLGetPlayerScore = "/score/get";
        const string relativeURLGetScores = "/score/getall";
        const string relativeURLSendMessageFromPlayer = "/message/send";
        const string relativeURLGetMessages = "/message/getall";
        const string relativeURLMarkMessageAsRead = "/message/markasread";
        const string relativeURLDeleteMessage = "/message/delete";
        const string relativeURLSendSpecialMessage = "/message/sendspecial";
        const string relativeURLGetAdditionalPlayerInfo = "/additionalplayerinfo/getadditionalplayerinfo";
        const string relativeURLUpdateAdditionalPlayerInfo = "/additionalplayerinfo/updateadditionalplayerinfo";
        const string relativeURLGetNearRanking = "/ranking/getnearranking";
        const string relativeURLGetTopRanking = "/ranking/gettopranking";

        #endregion


        /// <summary>
        /// Singleton set by the first Awake. PerformRequest and ParseServerResponse read its
        /// inspector fields, so every static request requires that Awake has already run.
        /// </summary>
        static NeutronBackend thisNeutronBackend;

        /// <summary>
        /// Keeps a single instance across scene loads. The first instance registers itself, builds
        /// the provider and persists. Any later instance destroys its own GameObject, leaving the
        /// static state untouched.
        /// </summary>
        void Awake()
        {
            if (thisNeutronBackend == null)
            {
                // Stores the NeutronBackend component on this GameObject as the static reference
                // used by all request paths.
                thisNeutronBackend = GetComponent<NeutronBackend>();
                coroutineObject = this;
                // The provider is built only here, so no request can be sent before the first
                // Awake.
                backendProvider =
                    new Backend(ServerIP, coroutineObject, DebugActive, useRequestQueue, maintainSession,
                        useClientHeader);
                // IDs restart at 0 for this provider. The static pending lists are not cleared
                // here.
                requestCounter = 0;

                // Keeps this object, which is also the coroutine host passed to Backend, alive
                // through scene changes.
                DontDestroyOnLoad(this.gameObject);
            }
            else
            {
                // A duplicate, for example from reloading the scene that holds the component.
                // Destroying it keeps the first instance's provider and settings in charge.
                Destroy(this.gameObject);
            }
        }

        /// <summary>
        /// Logs in with whatever the stored-credential getters return. With nothing stored, or
        /// after ClearNeutronCredentials, these are the placeholders noNeutronID and
        /// noNeutronSecret, and they are sent as they are.
        /// </summary>
        public static void AutoLogIn(Action<LogInUsingNeutronIDRequest, LogInUsingNeutronIDResponse> successCallback,
            Action<LogInUsingNeutronIDRequest, LogInUsingNeutronIDError> errorCallback)
        {
            // Reads PlayerPrefs at call time, so credentials saved by StoreNeutronCredentials just
            // before are picked up.
            NeutronBackend.LogInUsingNeutronID(GetStoredNeutronID(), GetStoredNeutronSecret(), successCallback,
                errorCallback);
        }

        /// <summary>
        /// Builds the request first, so early rejections can still pass it to errorCallback. A
        /// failed local check calls errorCallback synchronously and returns without adding a
        /// pending entry or advancing requestCounter.
        /// </summary>
        public static void CreatePlayer(CreatePlayerRequestDescription requestDescription,
            Action<CreatePlayerRequest, CreatePlayerResponse> successCallback,
            Action<CreatePlayerRequest, CreatePlayerError> errorCallback)
        {
            // Only the password is transformed: it is replaced by its EncryptPasswordFrontEnd
            // hash, so the request echoed back to callbacks never holds the raw password.
            CreatePlayerRequest request = new CreatePlayerRequest()
            {
                UserName = requestDescription.UserName,
                DisplayName = requestDescription.DisplayName,
                Email = requestDescription.Email,
                Password = EncryptPasswordFrontEnd(requestDescription.Password),
                Country = requestDescription.Country,
                DeviceModel = requestDescription.DeviceModel,
                DeviceType = requestDescription.DeviceType,
                Platform = requestDescription.Platform
            };

            // Length is checked on the raw password, since the hashed form is always 32 hex
            // characters. Example: 'abc12' (5) is rejected, 'abc123' (6) and any 12-character
            // password pass, and 13 characters are rejected.
            if (requestDescription.Password.Length < 6 || requestDescription.Password.Length > 12)
            {
                errorCallback(request,
                    new CreatePlayerError() {ErrorMessage = "Wrong password length (must be 6-12 characters)."});
                return;
            }

            if (!IsValidEmail(requestDescription.Email))
            {
                errorCallback(request,
                    new CreatePlayerError()
                        {ErrorMessage = "Wrong email. Please provide a correct email address."});
                return;
            }

            // Queued with the current counter value, the same one PerformRequest is about to send.
            // The entry stays until a reply with that ID arrives.
            pendingRequestsCreatePlayer.Add(new NeutronRequestCreatePlayer(requestCounter,
                request, successCallback, errorCallback));

            // LitJson serializes the public members of the request object, including the hashed
            // password, into the body that PerformRequest may encrypt.
            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLCreatePlayer, json,
                OnResponseCreatePlayer);
        }

        /// <summary>
        /// Email login with no local validation, so every call is queued and sent. The password
        /// goes through the same EncryptPasswordFrontEnd transform as CreatePlayer and
        /// ChangePassword.
        /// </summary>
        public static void LogInUsingEmail(string email, string password,
            Action<LogInUsingEmailRequest, LogInUsingEmailResponse> successCallback,
            Action<LogInUsingEmailRequest, LogInUsingEmailError> errorCallback)
        {
            LogInUsingEmailRequest request = new LogInUsingEmailRequest()
            {
                Email = email,
                Password = EncryptPasswordFrontEnd(password)
            };

            pendingRequestsLogInUsingEmail.Add(new NeutronRequestLogInUsingEmail(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLLogInUsingEmail, json,
                OnResponseLogInUsingEmail);
        }

        /// <summary>
        /// Sends the ID and secret unhashed, unlike the password-based logins. AutoLogIn feeds this
        /// method from PlayerPrefs.
        /// </summary>
        public static void LogInUsingNeutronID(string neutronID, string neutronSecret,
            Action<LogInUsingNeutronIDRequest, LogInUsingNeutronIDResponse> successCallback,
            Action<LogInUsingNeutronIDRequest, LogInUsingNeutronIDError> errorCallback)
        {
            LogInUsingNeutronIDRequest request = new LogInUsingNeutronIDRequest()
            {
                NeutronID = neutronID,
                NeutronSecret = neutronSecret
            };

            pendingRequestsLogInUsingNeutronID.Add(new NeutronRequestLogInUsingNeutronID(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLLogInUsingNeutronID, json,
                OnResponseLogInUsingNeutronID);
        }

        /// <summary>
        /// Same flow as LogInUsingEmail, with a user name in place of the email.
        /// </summary>
        public static void LogInUsingUserName(string userName, string password,
            Action<LogInUsingUserNameRequest, LogInUsingUserNameResponse> successCallback,
            Action<LogInUsingUserNameRequest, LogInUsingUserNameError> errorCallback)
        {
            LogInUsingUserNameRequest request = new LogInUsingUserNameRequest()
            {
                UserName = userName,
                Password = EncryptPasswordFrontEnd(password)
            };

            pendingRequestsLogInUsingUserName.Add(new NeutronRequestLogInUsingUserName(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLLogInUsingUserName, json,
                OnResponseLogInUsingUserName);
        }

        /// <summary>
        /// The request carries no fields. When the reply arrives, OnResponseLogOut drops the
        /// provider session before any callback runs. Stored PlayerPrefs credentials stay in place;
        /// ClearNeutronCredentials removes them separately.
        /// </summary>
        public static void LogOut(Action<LogOutRequest, LogOutResponse> successCallback,
            Action<LogOutRequest, LogOutError> errorCallback)
        {
            LogOutRequest request = new LogOutRequest();

            pendingRequestsLogOut.Add(new NeutronRequestLogOut(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLLogOut, json,
                OnResponseLogOut);
        }

        /// <summary>
        /// The current password is hashed before sending. The new email is not passed through
        /// IsValidEmail, so any string is sent.
        /// </summary>
        public static void ChangeEmail(string newEmail, string password,
            Action<ChangeEmailRequest, ChangeEmailResponse> successCallback,
            Action<ChangeEmailRequest, ChangeEmailError> errorCallback)
        {
            ChangeEmailRequest request = new ChangeEmailRequest()
            {
                NewEmail = newEmail,
                Password = EncryptPasswordFrontEnd(password)
            };

            pendingRequestsChangeEmail.Add(new NeutronRequestChangeEmail(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLChangeEmail, json,
                OnResponseChangeEmail);
        }

        /// <summary>
        /// Only the new password's raw length is checked. The old password is hashed and sent
        /// whatever its length.
        /// </summary>
        public static void ChangePassword(string oldPassword, string newPassword,
            Action<ChangePasswordRequest, ChangePasswordResponse> successCallback,
            Action<ChangePasswordRequest, ChangePasswordError> errorCallback)
        {
            ChangePasswordRequest request =
                new ChangePasswordRequest()
                {
                    OldPassword = EncryptPasswordFrontEnd(oldPassword),
                    NewPassword = EncryptPasswordFrontEnd(newPassword)
                };

            // Same 6 to 12 bounds as CreatePlayer. A rejected call reports synchronously and sends
            // nothing.
            if (newPassword.Length < 6 || newPassword.Length > 12)
            {
                errorCallback(request,
                    new ChangePasswordError() {ErrorMessage = "Wrong password length (must be 6-12 characters)."});
                return;
            }

            pendingRequestsChangePassword.Add(new NeutronRequestChangePassword(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLChangePassword, json,
                OnResponseChangePassword);
        }

        /// <summary>
        /// Takes no password; the game title and email are sent as plain fields.
        /// </summary>
        public static void ResetPassword(string gameTitle, string email,
            Action<ResetPasswordRequest, ResetPasswordResponse> successCallback,
            Action<ResetPasswordRequest, ResetPasswordError> errorCallback)
        {
            ResetPasswordRequest request =
                new ResetPasswordRequest() {GameTitle = gameTitle, Email = email};

            pendingRequestsResetPassword.Add(new NeutronRequestResetPassword(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLResetPassword, json,
                OnResponseResetPassword);
        }

        /// <summary>
        /// keys is assigned by reference, so the caller's list is what gets serialized and what the
        /// callbacks later see as request.Keys. An empty list serializes as an empty JSON array.
        /// </summary>
        public static void GetCurrencyBalance(List<string> keys,
            Action<GetCurrencyBalanceRequest, GetCurrencyBalanceResponse> successCallback,
            Action<GetCurrencyBalanceRequest, GetCurrencyBalanceError> errorCallback)
        {
            GetCurrencyBalanceRequest request =
                new GetCurrencyBalanceRequest() {Keys = keys};

            pendingRequestsGetCurrencyBalance.Add(new NeutronRequestGetCurrencyBalance(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLGetCurrencyBalance, json,
                OnResponseGetCurrencyBalance);
        }

        /// <summary>
        /// Same request shape as AddCurrencyBalance; only the route differs, setbalance versus add.
        /// </summary>
        public static void SetCurrencyBalance(string key, int amount,
            Action<SetCurrencyBalanceRequest, SetCurrencyBalanceResponse> successCallback,
            Action<SetCurrencyBalanceRequest, SetCurrencyBalanceError> errorCallback)
        {
            SetCurrencyBalanceRequest request =
                new SetCurrencyBalanceRequest() {Key = key, Amount = amount};

            pendingRequestsSetCurrencyBalance.Add(new NeutronRequestSetCurrencyBalance(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLSetCurrencyBalance, json,
                OnResponseSetCurrencyBalance);
        }

        /// <summary>
        /// amount is passed through untouched. No sign or range check happens on the client, so a
        /// negative value reaches the server as given.
        /// </summary>
        public static void AddCurrencyBalance(string key, int amount,
            Action<AddCurrencyBalanceRequest, AddCurrencyBalanceResponse> successCallback,
            Action<AddCurrencyBalanceRequest, AddCurrencyBalanceError> errorCallback)
        {
            AddCurrencyBalanceRequest request =
                new AddCurrencyBalanceRequest() {Key = key, Amount = amount};

            pendingRequestsAddCurrencyBalance.Add(new NeutronRequestAddCurrencyBalance(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLAddCurrencyBalance, json,
                OnResponseAddCurrencyBalance);
        }

        /// <summary>
        /// Parameterless request; the body is the JSON of an empty request object.
        /// </summary>
        public static void GetInventory(Action<GetInventoryRequest, GetInventoryResponse> successCallback,
            Action<GetInventoryRequest, GetInventoryError> errorCallback)
        {
            GetInventoryRequest request = new GetInventoryRequest();

            pendingRequestsGetInventory.Add(new NeutronRequestGetInventory(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLGetInventory, json,
                OnResponseGetInventory);
        }

        /// <summary>
        /// Sends only the item key; RemoveInventoryItem uses the same shape on a different route.
        /// </summary>
        public static void AddInventoryItem(string key,
            Action<AddInventoryItemRequest, AddInventoryItemResponse> successCallback,
            Action<AddInventoryItemRequest, AddInventoryItemError> errorCallback)
        {
            AddInventoryItemRequest request = new AddInventoryItemRequest() {Key = key};

            pendingRequestsAddInventoryItem.Add(new NeutronRequestAddInventoryItem(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLAddInventoryItem, json,
                OnResponseAddInventoryItem);
        }

        /// <summary>
        /// No local check that the key is currently in the inventory.
        /// </summary>
        public static void RemoveInventoryItem(string key,
            Action<RemoveInventoryItemRequest, RemoveInventoryItemResponse> successCallback,
            Action<RemoveInventoryItemRequest, RemoveInventoryItemError> errorCallback)
        {
            RemoveInventoryItemRequest request = new RemoveInventoryItemRequest() {Key = key};

            pendingRequestsRemoveInventoryItem.Add(new NeutronRequestRemoveInventoryItem(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLRemoveInventoryItem, json,
                OnResponseRemoveInventoryItem);
        }

        /// <summary>
        /// Sends only the purchase key; no local balance check is made.
        /// </summary>
        public static void MakeVirtualPurchase(string key,
            Action<MakeVirtualPurchaseRequest, MakeVirtualPurchaseResponse> successCallback,
            Action<MakeVirtualPurchaseRequest, MakeVirtualPurchaseError> errorCallback)
        {
            MakeVirtualPurchaseRequest request = new MakeVirtualPurchaseRequest() {Key = key};

            pendingRequestsMakeVirtualPurchase.Add(new NeutronRequestMakeVirtualPurchase(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLMakeVirtualPurchase, json,
                OnResponseMakeVirtualPurchase);
        }

        /// <summary>
        /// Forwards the receipt, product ID and transaction ID unchanged with the key; nothing is
        /// validated locally.
        /// </summary>
        public static void RedeemAppleIap(string key, string receipt, string productId, string unityTransactionId,
            Action<RedeemAppleIapRequest, RedeemAppleIapResponse> successCallback,
            Action<RedeemAppleIapRequest, RedeemAppleIapError> errorCallback)
        {
            RedeemAppleIapRequest request = new RedeemAppleIapRequest()
                {Key = key, Receipt = receipt, ProductId = productId, UnityTransactionId = unityTransactionId};

            pendingRequestsRedeemAppleIap.Add(new NeutronRequestRedeemAppleIap(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLRedeemAppleIap, json,
                OnResponseRedeemAppleIap);
        }

        /// <summary>
        /// Forwards the purchase data and its signature unchanged along with the key and product
        /// ID.
        /// </summary>
        public static void RedeemGoogleIap(string key, string purchaseData, string purchaseDataSignature,
            string productId, Action<RedeemGoogleIapRequest, RedeemGoogleIapResponse> successCallback,
            Action<RedeemGoogleIapRequest, RedeemGoogleIapError> errorCallback)
        {
            RedeemGoogleIapRequest request = new RedeemGoogleIapRequest()
                {Key = key, PurchaseData = purchaseData, PurchaseDataSignature = purchaseDataSignature, ProductId = productId};

            pendingRequestsRedeemGoogleIap.Add(new NeutronRequestRedeemGoogleIap(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLRedeemGoogleIap, json,
                OnResponseRedeemGoogleIap);
        }

        /// <summary>
        /// Empty request; the definitions arrive in the typed response object.
        /// </summary>
        public static void GetRealMoneyPurchaseDefinitions(
            Action<GetRealMoneyPurchaseDefinitionsRequest, GetRealMoneyPurchaseDefinitionsResponse> successCallback,
            Action<GetRealMoneyPurchaseDefinitionsRequest, GetRealMoneyPurchaseDefinitionsError> errorCallback)
        {
            GetRealMoneyPurchaseDefinitionsRequest request = new GetRealMoneyPurchaseDefinitionsRequest();

            pendingRequestsGetRealMoneyPurchaseDefinitions.Add(
                new NeutronRequestGetRealMoneyPurchaseDefinitions(requestCounter,
                    request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLGetRealMoneyPurchaseDefinitions, json,
                OnResponseGetRealMoneyPurchaseDefinitions);
        }

        /// <summary>
        /// Same empty-request pattern as GetRealMoneyPurchaseDefinitions, on the virtual purchase
        /// route.
        /// </summary>
        public static void GetVirtualPurchaseDefinitions(
            Action<GetVirtualPurchaseDefinitionsRequest, GetVirtualPurchaseDefinitionsResponse> successCallback,
            Action<GetVirtualPurchaseDefinitionsRequest, GetVirtualPurchaseDefinitionsError> errorCallback)
        {
            GetVirtualPurchaseDefinitionsRequest request = new GetVirtualPurchaseDefinitionsRequest();

            pendingRequestsGetVirtualPurchaseDefinitions.Add(
                new NeutronRequestGetVirtualPurchaseDefinitions(requestCounter,
                    request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLGetVirtualPurchaseDefinitions, json,
                OnResponseGetVirtualPurchaseDefinitions);
        }

        /// <summary>
        /// leaderboardKey is sent as the request's Key field, next to the score.
        /// </summary>
        public static void AddScore(int score, string leaderboardKey,
            Action<AddScoreRequest, AddScoreResponse> successCallback,
            Action<AddScoreRequest, AddScoreError> errorCallback)
        {
            AddScoreRequest request = new AddScoreRequest() {Score = score, Key = leaderboardKey};

            pendingRequestsAddScore.Add(new NeutronRequestAddScore(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLAddScore, json,
                OnResponseAddScore);
        }

        /// <summary>
        /// Only the leaderboard key is sent.
        /// </summary>
        public static void GetPlayerScore(string leaderboardKey,
            Action<GetPlayerScoreRequest, GetPlayerScoreResponse> successCallback,
            Action<GetPlayerScoreRequest, GetPlayerScoreError> errorCallback)
        {
            GetPlayerScoreRequest request = new GetPlayerScoreRequest() {Key = leaderboardKey};

            pendingRequestsGetPlayerScore.Add(new NeutronRequestGetPlayerScore(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLGetPlayerScore, json,
                OnResponseGetPlayerScore);
        }

        /// <summary>
        /// page is sent as given; bounds are not checked locally.
        /// </summary>
        public static void GetScores(string leaderboardKey, int page,
            Action<GetScoresRequest, GetScoresResponse> successCallback,
            Action<GetScoresRequest, GetScoresError> errorCallback)
        {
            GetScoresRequest request = new GetScoresRequest() {Key = leaderboardKey, Page = page};

            pendingRequestsGetScores.Add(new NeutronRequestGetScores(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLGetScores, json,
                OnResponseGetScores);
        }

        /// <summary>
        /// toPlayerNeutronID becomes the request's To field; title and text are sent as they are.
        /// </summary>
        public static void SendMessageFromPlayer(string toPlayerNeutronID, string title, string text,
            Action<SendMessageFromPlayerRequest, SendMessageFromPlayerResponse> successCallback,
            Action<SendMessageFromPlayerRequest, SendMessageFromPlayerError> errorCallback)
        {
            SendMessageFromPlayerRequest request = new SendMessageFromPlayerRequest()
                {To = toPlayerNeutronID, Title = title, Text = text};

            pendingRequestsSendMessageFromPlayer.Add(new NeutronRequestSendMessageFromPlayer(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLSendMessageFromPlayer, json,
                OnResponseSendMessageFromPlayer);
        }

        /// <summary>
        /// markDownloadedMessagesAsRead maps to MarkAsRead, so one call can both fetch and mark
        /// messages.
        /// </summary>
        public static void GetMessages(bool unreadOnly, bool markDownloadedMessagesAsRead, int page,
            Action<GetMessagesRequest, GetMessagesResponse> successCallback,
            Action<GetMessagesRequest, GetMessagesError> errorCallback)
        {
            GetMessagesRequest request = new GetMessagesRequest()
                {UnreadOnly = unreadOnly, MarkAsRead = markDownloadedMessagesAsRead, Page = page};

            pendingRequestsGetMessages.Add(new NeutronRequestGetMessages(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLGetMessages, json,
                OnResponseGetMessages);
        }

        /// <summary>
        /// Sends one message ID; callers take it from a GetMessages result.
        /// </summary>
        public static void MarkMessageAsRead(string messageID,
            Action<MarkMessageAsReadRequest, MarkMessageAsReadResponse> successCallback,
            Action<MarkMessageAsReadRequest, MarkMessageAsReadError> errorCallback)
        {
            MarkMessageAsReadRequest request = new MarkMessageAsReadRequest() {MessageID = messageID};

            pendingRequestsMarkMessageAsRead.Add(new NeutronRequestMarkMessageAsRead(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLMarkMessageAsRead, json,
                OnResponseMarkMessageAsRead);
        }

        /// <summary>
        /// Same single-ID shape as MarkMessageAsRead, on the delete route.
        /// </summary>
        public static void DeleteMessage(string messageID,
            Action<DeleteMessageRequest, DeleteMessageResponse> successCallback,
            Action<DeleteMessageRequest, DeleteMessageError> errorCallback)
        {
            DeleteMessageRequest request = new DeleteMessageRequest() {MessageID = messageID};

            pendingRequestsDeleteMessage.Add(new NeutronRequestDeleteMessage(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLDeleteMessage, json,
                OnResponseDeleteMessage);
        }

        /// <summary>
        /// Validate variants mirror the Redeem ones but carry no Key and use the validate routes.
        /// </summary>
        public static void ValidateAppleIap(string receipt, string productId, string unityTransactionId,
            Action<ValidateAppleIapRequest, ValidateAppleIapResponse> successCallback,
            Action<ValidateAppleIapRequest, ValidateAppleIapError> errorCallback)
        {
            ValidateAppleIapRequest request = new ValidateAppleIapRequest()
                {Receipt = receipt, ProductId = productId, UnityTransactionId = unityTransactionId};

            pendingRequestsValidateAppleIap.Add(new NeutronRequestValidateAppleIap(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLValidateAppleIap, json,
                OnResponseValidateAppleIap);
        }

        /// <summary>
        /// Same as RedeemGoogleIap minus the key.
        /// </summary>
        public static void ValidateGoogleIap(string purchaseData, string purchaseDataSignature, string productId,
            Action<ValidateGoogleIapRequest, ValidateGoogleIapResponse> successCallback,
            Action<ValidateGoogleIapRequest, ValidateGoogleIapError> errorCallback)
        {
            ValidateGoogleIapRequest request = new ValidateGoogleIapRequest()
                {PurchaseData = purchaseData, PurchaseDataSignature = purchaseDataSignature, ProductId = productId};

            pendingRequestsValidateGoogleIap.Add(new NeutronRequestValidateGoogleIap(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLValidateGoogleIap, json,
                OnResponseValidateGoogleIap);
        }

        /// <summary>
        /// No recipient parameter exists; only title and text are sent.
        /// </summary>
        public static void SendSpecialMessage(string title, string text,
            Action<SendSpecialMessageRequest, SendSpecialMessageResponse> successCallback,
            Action<SendSpecialMessageRequest, SendSpecialMessageError> errorCallback)
        {
            SendSpecialMessageRequest request = new SendSpecialMessageRequest() {Title = title, Text = text};

            pendingRequestsSendSpecialMessage.Add(new NeutronRequestSendSpecialMessage(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLSendSpecialMessage, json,
                OnResponseSendSpecialMessage);
        }

        /// <summary>
        /// Looks up the given neutronID, which need not be the logged-in player's.
        /// </summary>
        public static void GetAdditionalPlayerInfo(string neutronID,
            Action<GetAdditionalPlayerInfoRequest, GetAdditionalPlayerInfoResponse> successCallback,
            Action<GetAdditionalPlayerInfoRequest, GetAdditionalPlayerInfoError> errorCallback)
        {
            GetAdditionalPlayerInfoRequest request = new GetAdditionalPlayerInfoRequest() {NeutronID = neutronID};

            pendingRequestsGetAdditionalPlayerInfo.Add(new NeutronRequestGetAdditionalPlayerInfo(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLGetAdditionalPlayerInfo, json,
                OnResponseGetAdditionalPlayerInfo);
        }

        /// <summary>
        /// Copies the nine description fields one to one into the request. A field added to the
        /// description but not copied here is not sent.
        /// </summary>
        public static void UpdateAdditionalPlayerInfo(
            UpdateAdditionalPlayerInfoRequestDescription requestDescription,
            Action<UpdateAdditionalPlayerInfoRequest, UpdateAdditionalPlayerInfoResponse> successCallback,
            Action<UpdateAdditionalPlayerInfoRequest, UpdateAdditionalPlayerInfoError> errorCallback)
        {
            UpdateAdditionalPlayerInfoRequest request = new UpdateAdditionalPlayerInfoRequest()
            {
                NeutronID = requestDescription.NeutronID,
                Currency2 = requestDescription.Currency2,
                Currency3 = requestDescription.Currency3,
                Kills = requestDescription.Kills,
                Deaths = requestDescription.Deaths,
                Wins = requestDescription.Wins,
                Games = requestDescription.Games,
                Score1 = requestDescription.Score1,
                Score2 = requestDescription.Score2
            };

            pendingRequestsUpdateAdditionalPlayerInfo.Add(new NeutronRequestUpdateAdditionalPlayerInfo(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLUpdateAdditionalPlayerInfo, json,
                OnResponseUpdateAdditionalPlayerInfo);
        }

        /// <summary>
        /// rankPage and rankPosition are sent as given.
        /// </summary>
        public static void GetNearRanking(int rankPage, int rankPosition,
            Action<GetNearRankingRequest, GetNearRankingResponse> successCallback,
            Action<GetNearRankingRequest, GetNearRankingError> errorCallback)
        {
            GetNearRankingRequest request = new GetNearRankingRequest() {RankPage = rankPage, RankPosition = rankPosition};

            pendingRequestsGetNearRanking.Add(new NeutronRequestGetNearRanking(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLGetNearRanking, json,
                OnResponseGetNearRanking);
        }

        /// <summary>
        /// Empty request; the route alone selects the top ranking.
        /// </summary>
        public static void GetTopRanking(
            Action<GetTopRankingRequest, GetTopRankingResponse> successCallback,
            Action<GetTopRankingRequest, GetTopRankingError> errorCallback)
        {
            GetTopRankingRequest request = new GetTopRankingRequest();

            pendingRequestsGetTopRanking.Add(new NeutronRequestGetTopRanking(requestCounter,
                request, successCallback, errorCallback));

            string json = JsonMapper.ToJson(request);
            PerformRequest(relativeURLGetTopRanking, json,
                OnResponseGetTopRanking);
        }

        /// <summary>
        /// Shared reply handler for all endpoints. It claims and removes the pending entry by
        /// request ID. Any status outside 200 to 299 becomes an error built from the code and
        /// response.Errors, without reading the body. Otherwise it parses the body and calls one
        /// callback, skipping null callbacks. Example: code 500 yields ErrorStatus 500; code 200
        /// with success false yields the server's error object.
        /// </summary>
        private static void OnResponse<NeutronRequestType, RequestType, ResponseType, ErrorType>(
            Request request, Response response,
            List<NeutronRequestType> pendingRequestsList)
            where NeutronRequestType : NeutronRequest<RequestType, ResponseType, ErrorType>
            where ErrorType : NeutronBackendError, new()
        {
            // The entry is removed here, so a second reply with the same ID finds nothing and is
            // only logged.
            NeutronRequestType requestInfo = GetRequestInfo(request, pendingRequestsList);

            if (requestInfo == null)
            {
                // Unmatched replies reach no callback at all, so the caller receives neither
                // success nor error.
                Debug.Log("Error: request not found on the pending list.");
                return;
            }

            // Callbacks receive the same request object the public method built, with hashed
            // passwords where present.
            RequestType originalRequest = requestInfo.OriginalRequest;

            // Example: 199 and 300 are treated as failures, while 200 and 299 go on to body
            // parsing.
            if (response.ResponseCode < 200 || response.ResponseCode >= 300)
            {
                // ResponseCode is cast to int for ErrorStatus. The new() constraint lets this line
                // build any endpoint's error type.
                ErrorType requestError = new ErrorType() {ErrorStatus = (int)response.ResponseCode, ErrorMessage = response.Errors};

                if (requestInfo.ErrorCallback != null)
                    requestInfo.ErrorCallback(originalRequest, requestError);

                return;
            }

            ErrorType error = null;
            ResponseType responseParsed = default(ResponseType);
            // ParseServerResponse sets at most one of the two out values. A null error selects the
            // success callback.
            ParseServerResponse(response, out responseParsed, out error);

            if (error == null)
            {
                // Request went well.
                if (requestInfo.SuccessCallback != null)
                    requestInfo.SuccessCallback(originalRequest, responseParsed);
            }
            else
            {
                // Request went bad or was not valid
                if (requestInfo.ErrorCallback != null)
                    requestInfo.ErrorCallback(originalRequest, error);
            }
        }

        /// <summary>
        /// Each OnResponse wrapper only binds the endpoint's four types and pending list to
        /// OnResponse, giving PerformRequest a plain RequestCallback to pass to the provider.
        /// </summary>
        private static void OnResponseCreatePlayer(Request request, Response response)
        {
            OnResponse<NeutronRequestCreatePlayer, CreatePlayerRequest, CreatePlayerResponse, CreatePlayerError>(request,
                response, pendingRequestsCreatePlayer);
        }

        private static void OnResponseLogInUsingEmail(Request request, Response response)
        {
            OnResponse<NeutronRequestLogInUsingEmail, LogInUsingEmailRequest, LogInUsingEmailResponse,
                LogInUsingEmailError>(request, response, pendingRequestsLogInUsingEmail);
        }

        private static void OnResponseLogInUsingNeutronID(Request request, Response response)
        {
            OnResponse<NeutronRequestLogInUsingNeutronID, LogInUsingNeutronIDRequest, LogInUsingNeutronIDResponse,
                LogInUsingNeutronIDError>(request, response, pendingRequestsLogInUsingNeutronID);
        }

        private static void OnResponseLogInUsingUserName(Request request, Response response)
        {
            OnResponse<NeutronRequestLogInUsingUserName, LogInUsingUserNameRequest, LogInUsingUserNameResponse,
                LogInUsingUserNameError>(request, response, pendingRequestsLogInUsingUserName);
        }

        /// <summary>
        /// Drops the session before OnResponse runs and whatever the status code is, so even a
        /// failed logout reply ends the client-side session.
        /// </summary>
        private static void OnResponseLogOut(Request request, Response response)
        {
            ((Backend)backendProvider).DropSession();
            OnResponse<NeutronRequestLogOut, LogOutRequest, LogOutResponse,
                LogOutError>(request, response, pendingRequestsLogOut);
        }

        private static void OnResponseChangeEmail(Request request, Response response)
        {
            OnResponse<NeutronRequestChangeEmail, ChangeEmailRequest, ChangeEmailResponse,
                ChangeEmailError>(request, response, pendingRequestsChangeEmail);
        }

        private static void OnResponseChangePassword(Request request, Response response)
        {
            OnResponse<NeutronRequestChangePassword, ChangePasswordRequest, ChangePasswordResponse,
                ChangePasswordError>(request, response, pendingRequestsChangePassword);
        }

        private static void OnResponseResetPassword(Request request, Response response)
        {
            OnResponse<NeutronRequestResetPassword, ResetPasswordRequest, ResetPasswordResponse,
                ResetPasswordError>(request, response, pendingRequestsResetPassword);
        }

        private static void OnResponseGetCurrencyBalance(Request request, Response response)
        {
            OnResponse<NeutronRequestGetCurrencyBalance, GetCurrencyBalanceRequest, GetCurrencyBalanceResponse,
                GetCurrencyBalanceError>(request, response, pendingRequestsGetCurrencyBalance);
        }

        private static void OnResponseSetCurrencyBalance(Request request, Response response)
        {
            OnResponse<NeutronRequestSetCurrencyBalance, SetCurrencyBalanceRequest, SetCurrencyBalanceResponse,
                SetCurrencyBalanceError>(request, response, pendingRequestsSetCurrencyBalance);
        }

        private static void OnResponseAddCurrencyBalance(Request request, Response response)
        {
            OnResponse<NeutronRequestAddCurrencyBalance, AddCurrencyBalanceRequest, AddCurrencyBalanceResponse,
                AddCurrencyBalanceError>(request, response, pendingRequestsAddCurrencyBalance);
        }

        private static void OnResponseGetInventory(Request request, Response response)
        {
            OnResponse<NeutronRequestGetInventory, GetInventoryRequest, GetInventoryResponse,
                GetInventoryError>(request, response, pendingRequestsGetInventory);
        }

        private static void OnResponseAddInventoryItem(Request request, Response response)
        {
            OnResponse<NeutronRequestAddInventoryItem, AddInventoryItemRequest, AddInventoryItemResponse,
                AddInventoryItemError>(request, response, pendingRequestsAddInventoryItem);
        }

        private static void OnResponseRemoveInventoryItem(Request request, Response response)
        {
            OnResponse<NeutronRequestRemoveInventoryItem, RemoveInventoryItemRequest, RemoveInventoryItemResponse,
                RemoveInventoryItemError>(request, response, pendingRequestsRemoveInventoryItem);
        }

        private static void OnResponseMakeVirtualPurchase(Request request, Response response)
        {
            OnResponse<NeutronRequestMakeVirtualPurchase, MakeVirtualPurchaseRequest, MakeVirtualPurchaseResponse,
                MakeVirtualPurchaseError>(request, response, pendingRequestsMakeVirtualPurchase);
        }

        private static void OnResponseRedeemAppleIap(Request request, Response response)
        {
            OnResponse<NeutronRequestRedeemAppleIap, RedeemAppleIapRequest, RedeemAppleIapResponse,
                RedeemAppleIapError>(request, response, pendingRequestsRedeemAppleIap);
        }

        private static void OnResponseRedeemGoogleIap(Request request, Response response)
        {
            OnResponse<NeutronRequestRedeemGoogleIap, RedeemGoogleIapRequest, RedeemGoogleIapResponse,
                RedeemGoogleIapError>(request, response, pendingRequestsRedeemGoogleIap);
        }

        private static void OnResponseGetRealMoneyPurchaseDefinitions(Request request, Response response)
        {
            // Same binding pattern; the type arguments must match the list passed, or
            // GetRequestInfo would search the wrong list.
            OnResponse<NeutronRequestGetRealMoneyPurchaseDefinitions, GetRealMoneyPurchaseDefinitionsRequest, GetRealMoneyPurchaseDefinitionsResponse,
                GetRealMoneyPurchaseDefinitionsError>(request, response, pendingRequestsGetRealMoneyPurchaseDefinitions);
        }

        private static void OnResponseGetVirtualPurchaseDefinitions(Request request, Response response)
        {
            OnResponse<NeutronRequestGetVirtualPurchaseDefinitions, GetVirtualPurchaseDefinitionsRequest, GetVirtualPurchaseDefinitionsResponse,
                GetVirtualPurchaseDefinitionsError>(request, response, pendingRequestsGetVirtualPurchaseDefinitions);
        }

        private static void OnResponseAddScore(Request request, Response response)
        {
            OnResponse<NeutronRequestAddScore, AddScoreRequest, AddScoreResponse,
                AddScoreError>(request, response, pendingRequestsAddScore);
        }

        private static void OnResponseGetPlayerScore(Request request, Response response)
        {
            OnResponse<NeutronRequestGetPlayerScore, GetPlayerScoreRequest, GetPlayerScoreResponse,
                GetPlayerScoreError>(request, response, pendingRequestsGetPlayerScore);
        }

        private static void OnResponseGetScores(Request request, Response response)
        {
            OnResponse<NeutronRequestGetScores, GetScoresRequest, GetScoresResponse,
                GetScoresError>(request, response, pendingRequestsGetScores);
        }

        private static void OnResponseSendMessageFromPlayer(Request request, Response response)
        {
            OnResponse<NeutronRequestSendMessageFromPlayer, SendMessageFromPlayerRequest, SendMessageFromPlayerResponse,
                SendMessageFromPlayerError>(request, response, pendingRequestsSendMessageFromPlayer);
        }


        /// <summary>
        /// Messages wrapper; GetMessages with MarkAsRead set gets no separate mark-as-read reply.
        /// </summary>
        private static void OnResponseGetMessages(Request request, Response response)
        {
            OnResponse<NeutronRequestGetMessages, GetMessagesRequest, GetMessagesResponse,
                GetMessagesError>(request, response, pendingRequestsGetMessages);
        }

        private static void OnResponseMarkMessageAsRead(Request request, Response response)
        {
            OnResponse<NeutronRequestMarkMessageAsRead, MarkMessageAsReadRequest, MarkMessageAsReadResponse,
                MarkMessageAsReadError>(request, response, pendingRequestsMarkMessageAsRead);
        }

        private static void OnResponseDeleteMessage(Request request, Response response)
        {
            OnResponse<NeutronRequestDeleteMessage, DeleteMessageRequest, DeleteMessageResponse,
                DeleteMessageError>(request, response, pendingRequestsDeleteMessage);
        }

        private static void OnResponseValidateAppleIap(Request request, Response response)
        {
            OnResponse<NeutronRequestValidateAppleIap, ValidateAppleIapRequest, ValidateAppleIapResponse,
                ValidateAppleIapError>(request, response, pendingRequestsValidateAppleIap);
        }

        private static void OnResponseValidateGoogleIap(Request request, Response response)
        {
            OnResponse<NeutronRequestValidateGoogleIap, ValidateGoogleIapRequest, ValidateGoogleIapResponse,
                ValidateGoogleIapError>(request, response, pendingRequestsValidateGoogleIap);
        }

        private static void OnResponseSendSpecialMessage(Request request, Response response)
        {
            OnResponse<NeutronRequestSendSpecialMessage, SendSpecialMessageRequest, SendSpecialMessageResponse,
                SendSpecialMessageError>(request, response, pendingRequestsSendSpecialMessage);
        }

        private static void OnResponseGetAdditionalPlayerInfo(Request request, Response response)
        {
            OnResponse<NeutronRequestGetAdditionalPlayerInfo, GetAdditionalPlayerInfoRequest, GetAdditionalPlayerInfoResponse,
                GetAdditionalPlayerInfoError>(request, response, pendingRequestsGetAdditionalPlayerInfo);
        }

        private static void OnResponseUpdateAdditionalPlayerInfo(Request request, Response response)
        {
            OnResponse<NeutronRequestUpdateAdditionalPlayerInfo, UpdateAdditionalPlayerInfoRequest, UpdateAdditionalPlayerInfoResponse,
                UpdateAdditionalPlayerInfoError>(request, response, pendingRequestsUpdateAdditionalPlayerInfo);
        }

        private static void OnResponseGetNearRanking(Request request, Response response)
        {
            OnResponse<NeutronRequestGetNearRanking, GetNearRankingRequest, GetNearRankingResponse,
                GetNearRankingError>(request, response, pendingRequestsGetNearRanking);
        }

        private static void OnResponseGetTopRanking(Request request, Response response)
        {
            OnResponse<NeutronRequestGetTopRanking, GetTopRankingRequest, GetTopRankingResponse,
                GetTopRankingError>(request, response, pendingRequestsGetTopRanking);
        }

        /// <summary>
        /// Decrypts if configured, then expects a top-level object with a boolean 'success'. On
        /// true, the 'data' member is mapped to ResponseType; on false, 'error' is mapped to
        /// ErrorType. A body that is not JSON, lacks 'success' or holds a non-boolean there makes
        /// LitJson throw, and the exception leaves OnResponse without any callback.
        /// </summary>
        private static void ParseServerResponse<ErrorType, ResponseType>(Response response,
            out ResponseType serverResponse, out ErrorType error)
        {
            // Both out values start at default, so the one not filled stays null for reference
            // types.
            serverResponse = default(ResponseType);
            error = default(ErrorType);

            if (thisNeutronBackend.UseJsonDecryption)
            {
                // Body is overwritten with the decrypted text, so the Response object holds plain
                // JSON from here on.
                response.Body = JsonEncrypter.DecryptJson(response.Body, thisNeutronBackend.RSADecryptionPrivateXML);
                if (thisNeutronBackend.DebugActive) Debug.Log("(response) Json data: " + response.Body);
            }

            // Parses into a generic JsonData tree so 'success' can be read before choosing a
            // target type.
            JsonData data = JsonMapper.ToObject(response.Body);

            bool success = (bool)data["success"];

            if (success)
            {
                // Re-serializing the subtree to a string lets LitJson map it onto the typed
                // response class.
                string jsonData = JsonMapper.ToJson(data["data"]);
                serverResponse = JsonMapper.ToObject<ResponseType>(jsonData);
            }
            else
            {
                // Same round trip for the error member. ErrorType must be mappable by LitJson for
                // this to fill ErrorMessage and related fields.
                string jsonError = JsonMapper.ToJson(data["error"]);
                error = JsonMapper.ToObject<ErrorType>(jsonError);
            }
        }

        /// <summary>
        /// Logs the plain JSON only when both encryption and DebugActive are on, then encrypts.
        /// Every route is sent as POST with the current counter as its ID.
        /// </summary>
        private static void PerformRequest(string relativeURL, string json, RequestCallback requestCallback)
        {
            if (thisNeutronBackend.UseJsonEncryption)
            {
                if (thisNeutronBackend.DebugActive) Debug.Log("(request) Json data: " + json);
                json = JsonEncrypter.EncryptJson(json, thisNeutronBackend.RSAEncryptionPublicXML);
            }

            // The counter passed here is the ID later compared with request.ID in GetRequestInfo.
            backendProvider.Request(relativeURL, RequestMethod.POST, json, requestCallback, requestCounter);

            // Incrementing after the provider call keeps the ID sent equal to the one the caller
            // just stored in the pending list.
            requestCounter++;
        }

        /// <summary>
        /// Linear search for the first entry whose ID equals request.ID. The match is removed
        /// before it is returned, so each entry is delivered at most once. Returns default, which
        /// is null for the class entries used here, when nothing matches.
        /// </summary>
        private static RequestInfoClass GetRequestInfo<RequestInfoClass>(Request request,
            List<RequestInfoClass> pendingRequests) where RequestInfoClass : IIdentyficable
        {
            RequestInfoClass requestInfo = default(RequestInfoClass);

            for (int i = 0; i < pendingRequests.Count; i++)
            {
                if (request.ID == pendingRequests[i].ID)
                {
                    requestInfo = pendingRequests[i];
                    break;
                }
            }

            // A non-null result means a match was found; the loop breaks on the first one, so
            // duplicate IDs leave later entries in place.
            if (requestInfo != null)
            {
                pendingRequests.Remove(requestInfo);
                return requestInfo;
            }

            return default(RequestInfoClass);
        }

        /// <summary>
        /// Salts, then hashes: inserts 'n' before the first character and '7' after it, then takes
        /// the MD5 hex digest. Example: 'secret1' becomes 'ns7ecret1' before hashing, and the
        /// result is always 32 lowercase hex characters. Empty input is returned unchanged, which
        /// keeps Substring(0, 1) from running on an empty string.
        /// </summary>
        private static string EncryptPasswordFrontEnd(string rawFrontEndPassword)
        {
            if (rawFrontEndPassword.Length == 0) return rawFrontEndPassword;
            // For a one-character password Substring(1) is empty, so 'a' becomes 'na7'.
            string passwordEncrypted = "n" + rawFrontEndPassword.Substring(0, 1) + "7" +
                                       rawFrontEndPassword.Substring(1);

            // The MD5 instance is created per call and disposed after the single hash.
            using (MD5 md5Hash = MD5.Create())
            {
                passwordEncrypted = GetMd5Hash(md5Hash, passwordEncrypted);
            }

            return passwordEncrypted;
        }

        /// <summary>
        /// MD5 yields 16 bytes, so the returned string is always 32 characters.
        /// </summary>
        private static string GetMd5Hash(MD5 md5Hash, string input)
        {
            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                // 'x2' pads each byte to two lowercase digits, so byte 10 gives '0a' and the
                // length stays fixed.
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        /// <summary>
        /// Nested holder of two public string constants that differ in a single character.
        /// </summary>
        public class StatusString
        {
            public const string Valid = "!a@45Wrtkni8*03#!)!!asd3k4k7LS_4";
            public const string NotValid = "!a@45Wrtkni8*03#!)!!bsd3k4k7LS_4";
        }

        /// <summary>
        /// Encrypts both values with JsonEncrypter.EncryptPlayerPrefsString, stores them under
        /// 'neutronid' and 'neutronsecret', and saves at once. Does nothing when
        /// storeNeutronCredentials is false. No login path in this class calls it, so callers
        /// decide when to persist.
        /// </summary>
        public static void StoreNeutronCredentials(string neutronID, string neutronSecret)
        {
            if (storeNeutronCredentials)
            {
                PlayerPrefs.SetString("neutronid", JsonEncrypter.EncryptPlayerPrefsString(neutronID));
                PlayerPrefs.SetString("neutronsecret", JsonEncrypter.EncryptPlayerPrefsString(neutronSecret));
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Writes placeholder strings instead of deleting the keys; the getters recognise exactly
        /// these values and return them without decrypting.
        /// </summary>
        public static void ClearNeutronCredentials()
        {
            PlayerPrefs.SetString("neutronid", "noNeutronID");
            PlayerPrefs.SetString("neutronsecret", "noNeutronSecret");
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Returns 'noNeutronID' both when the key was never set and after ClearNeutronCredentials.
        /// Any other value is passed through DecryptPlayerPrefsString.
        /// </summary>
        public static string GetStoredNeutronID()
        {
            string encryptedNeutronID = PlayerPrefs.GetString("neutronid", "noNeutronID");
            if (encryptedNeutronID.Equals("noNeutronID")) return encryptedNeutronID;

            return JsonEncrypter.DecryptPlayerPrefsString(encryptedNeutronID);
        }

        /// <summary>
        /// Mirrors GetStoredNeutronID with the 'neutronsecret' key and the 'noNeutronSecret'
        /// placeholder.
        /// </summary>
        public static string GetStoredNeutronSecret()
        {
            string encryptedNeutronSecret = PlayerPrefs.GetString("neutronsecret", "noNeutronSecret");
            if (encryptedNeutronSecret.Equals("noNeutronSecret")) return encryptedNeutronSecret;

            return JsonEncrypter.DecryptPlayerPrefsString(encryptedNeutronSecret);
        }

        private static bool IsValidEmail(string email)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                // Exact comparison also rejects input with surrounding spaces that the parser
                // would trim.
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }
    }
}
