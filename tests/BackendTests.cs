/*
 * Exercises the static NeutronBackend API against an in-process Server on a free port. Each test
 * instance gets its own server, which defines a "coins" currency and a "sword" item, and its own
 * PlayerPrefs file. Requests are asynchronous: Call passes an Answer's Ok and Fail as the
 * callbacks, then pumps Player.RunUntil until one fires. Get then asserts success and casts the
 * response, while Err asserts failure. Creating or logging in a player sets the session that later
 * calls act under, so several tests switch players by logging in before the call they check.
 * UseBackend swaps the shared static backend GameObject to change the server address or settings
 * mid-test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using NeutronBackendAPI;
using NeutronBackendAPI.JsonObjects;
using NeutronServer;
using UnityEngine;
using Xunit;

// Jobs B1-B8: the backend client (NeutronBackend over Backend) against the server stand-in.
public class BackendTests : IDisposable
{
    // One call's answer: the parsed response, or the error.
    class Answer
    {
        /// <summary>
        /// Holds the parsed response on success; it stays null when Fail fired.
        /// </summary>
        public object Response;
        public NeutronBackendError Error;
        /// <summary>
        /// Either callback sets Done, so RunUntil in Call can stop on success or on failure alike.
        /// </summary>
        public bool Done;
        /// <summary>
        /// Being generic and ignoring the request, this one method group converts to the success
        /// callback of every NeutronBackend call used here.
        /// </summary>
        public void Ok<TRequest, TResponse>(TRequest request, TResponse response) { Response = response; Done = true; }
        public void Fail<TRequest, TError>(TRequest request, TError error) where TError : NeutronBackendError { Error = error; Done = true; }
        /// <summary>
        /// Fails the test with the server's error message as its text, so a refused call shows why;
        /// a wrong T fails on the cast instead.
        /// </summary>
        public T Get<T>() { Assert.True(Error == null, Error?.ErrorMessage); return (T)Response; }
        /// <summary>
        /// The Done check matters where Err is used without Call: it proves the failure callback
        /// already ran, with no frames pumped.
        /// </summary>
        public T Err<T>() where T : NeutronBackendError { Assert.True(Done && Error != null); return (T)Error; }
    }

    /// <summary>
    /// Static so the static UseBackend can replace it; the previous object is destroyed on the next
    /// UseBackend rather than in Dispose.
    /// </summary>
    static GameObject backend;
    /// <summary>
    /// A fresh port per instance gives each test its own server and its own players, scores and
    /// messages.
    /// </summary>
    readonly Server server = new Server(Server.FreePort());

    public BackendTests()
    {
        // A random file name per instance keeps one test's stored credentials from reaching
        // another; Dispose deletes the file.
        Player.PlayerPrefsPath = Path.Combine(Path.GetTempPath(), "backend-tests-" + Guid.NewGuid().ToString("N") + ".prefs");
        Player.Reset();
        // B2 bears these numbers out: a new player starts with 100 coins, and raising 350 by 200
        // to 550 is refused because it passes 500.
        server.DefineCurrency("coins", "Coins", 100, 500);
        server.DefineItem("sword", "Sword");
        server.Start();
        UseBackend(server.Url);
    }

    public void Dispose()
    {
        server.Stop();
        File.Delete(Player.PlayerPrefsPath);
    }

    // A new NeutronBackend; inactive until its fields are set, since Awake reads them (set in the inspector in Unity).
    static void UseBackend(string serverIP, Action<NeutronBackend> setUp = null)
    {
        // DestroyImmediate removes the old backend object at once instead of at frame end, so it
        // is gone before the new component is added.
        if (backend != null) UnityEngine.Object.DestroyImmediate(backend);
        backend = new GameObject("NeutronBackend");
        backend.SetActive(false);
        NeutronBackend neutron = backend.AddComponent<NeutronBackend>();
        neutron.ServerIP = serverIP;
        // setUp runs while the object is still inactive, which is how B8's encryption keys are in
        // place before the component wakes.
        setUp?.Invoke(neutron);
        backend.SetActive(true);
    }

    /// <summary>
    /// The lambda issues the request with the Answer's callbacks, and RunUntil then runs frames
    /// until one of them fires; if it gives false, the test fails with "no answer".
    /// </summary>
    static Answer Call(Action<Answer> call)
    {
        Answer answer = new Answer();
        call(answer);
        Assert.True(Player.RunUntil(() => answer.Done), "no answer");
        return answer;
    }

    static CreatePlayerRequestDescription Description(string name, string password = "secret1", string email = null) =>
        new CreatePlayerRequestDescription { UserName = name, DisplayName = name.ToUpper(), Email = email ?? name + "@example.com", Password = password };

    /// <summary>
    /// Get fails the test if creation is refused; the new player's session then serves the calls
    /// that follow, as B2 shows by reading coins straight after.
    /// </summary>
    static string NewPlayer(string name) =>
        Call(a => NeutronBackend.CreatePlayer(Description(name), a.Ok, a.Fail)).Get<CreatePlayerResponse>().NeutronID;

    /// <summary>
    /// Single requires the response to hold exactly one balance for the one currency asked for.
    /// </summary>
    static int Coins() =>
        Call(a => NeutronBackend.GetCurrencyBalance(new List<string> { "coins" }, a.Ok, a.Fail)).Get<GetCurrencyBalanceResponse>().Balances.Single().Amount;

    static List<PlayerInventoryItem> Items() => Call(a => NeutronBackend.GetInventory(a.Ok, a.Fail)).Get<GetInventoryResponse>().Items;

    static List<PlayerMessage> Messages(bool unreadOnly) =>
        Call(a => NeutronBackend.GetMessages(unreadOnly, false, 0, a.Ok, a.Fail)).Get<GetMessagesResponse>().Messages;

    [Fact]
    public void B1_AccountsLogInChangeAndResetPassword()
    {
        string id = NewPlayer("ann");
        // The current password is passed along with the new email, and the answer echoes the email
        // now stored.
        Assert.Equal("ann2@example.com", Call(a => NeutronBackend.ChangeEmail("ann2@example.com", "secret1", a.Ok, a.Fail)).Get<ChangeEmailResponse>().NewEmail);
        Call(a => NeutronBackend.ChangePassword("secret1", "secret2", a.Ok, a.Fail)).Get<ChangePasswordResponse>();
        // After the password change the old password no longer works, and an empty one (634) is
        // refused the same way.
        Assert.True(Call(a => NeutronBackend.LogInUsingEmail("ann2@example.com", "secret1", a.Ok, a.Fail)).Err<LogInUsingEmailError>().InvalidCredentials);
        Assert.True(Call(a => NeutronBackend.LogInUsingEmail("ann2@example.com", "", a.Ok, a.Fail)).Err<LogInUsingEmailError>().InvalidCredentials);
        Assert.Equal(id, Call(a => NeutronBackend.LogInUsingUserName("ann", "secret2", a.Ok, a.Fail)).Get<LogInUsingUserNameResponse>().NeutronID);
        string secret = Call(a => NeutronBackend.LogInUsingEmail("ann2@example.com", "secret2", a.Ok, a.Fail)).Get<LogInUsingEmailResponse>().NeutronSecret;
        // Logging in with an ID and secret hands back a different secret from the one used.
        Assert.NotEqual(secret, Call(a => NeutronBackend.LogInUsingNeutronID(id, secret, a.Ok, a.Fail)).Get<LogInUsingNeutronIDResponse>().NeutronSecret);
        Call(a => NeutronBackend.ResetPassword("Game", "ann2@example.com", a.Ok, a.Fail)).Get<ResetPasswordResponse>();
        // An email no player owns gives NotFound rather than success.
        Assert.True(Call(a => NeutronBackend.ResetPassword("Game", "nobody@example.com", a.Ok, a.Fail)).Err<ResetPasswordError>().NotFound);
        Call(a => NeutronBackend.LogOut(a.Ok, a.Fail)).Get<LogOutResponse>();
        // After LogOut the stored ID reads as the literal "noNeutronID".
        Assert.Equal("noNeutronID", NeutronBackend.GetStoredNeutronID());
    }

    [Fact]
    public void B2_CurrencyGetSetAndAdd()
    {
        NewPlayer("ann");
        Assert.Equal(100, Coins());
        // Set replaces the balance outright, 100 becoming 300, and Add then gives 300 + 50 = 350.
        Assert.Equal(300, Call(a => NeutronBackend.SetCurrencyBalance("coins", 300, a.Ok, a.Fail)).Get<SetCurrencyBalanceResponse>().Amount);
        Assert.Equal(350, Call(a => NeutronBackend.AddCurrencyBalance("coins", 50, a.Ok, a.Fail)).Get<AddCurrencyBalanceResponse>().Amount);
        Assert.True(Call(a => NeutronBackend.AddCurrencyBalance("coins", 200, a.Ok, a.Fail)).Err<AddCurrencyBalanceError>().CurrencyMaximumExceeded);
        // A currency the server never defined is refused with CurrencyItemNotFound.
        Assert.True(Call(a => NeutronBackend.SetCurrencyBalance("gems", 1, a.Ok, a.Fail)).Err<SetCurrencyBalanceError>().CurrencyItemNotFound);
        // Neither refused call changed the balance, which stays at 350.
        Assert.Equal(350, Coins());
    }

    [Fact]
    public void B3_InventoryGetAddAndRemove()
    {
        NewPlayer("ann");
        string first = Call(a => NeutronBackend.AddInventoryItem("sword", a.Ok, a.Fail)).Get<AddInventoryItemResponse>().ItemID;
        string second = Call(a => NeutronBackend.AddInventoryItem("sword", a.Ok, a.Fail)).Get<AddInventoryItemResponse>().ItemID;
        Assert.Equal(new[] { first, second }, Items().Select(i => i.ItemID));
        Call(a => NeutronBackend.RemoveInventoryItem("sword", a.Ok, a.Fail)).Get<RemoveInventoryItemResponse>();
        Assert.Equal(second, Items().Single().ItemID);
        Assert.True(Call(a => NeutronBackend.AddInventoryItem("shield", a.Ok, a.Fail)).Err<AddInventoryItemError>().InventoryItemNotFound);
    }

    [Fact]
    public void B4_PurchasesDefinitionsAndIap()
    {
        // The pack costs 60 coins and rewards 2 swords; the chest is a real-money purchase worth
        // 400 coins.
        server.DefineVirtualPurchase("pack", "Sword pack", new Dictionary<string, int> { ["coins"] = 60 }, new Dictionary<string, int> { ["sword"] = 2 });
        server.DefineRealMoneyPurchase("chest", "Coin chest", "google.chest", "ios.chest", new Dictionary<string, int> { ["coins"] = 400 });
        NewPlayer("ann");
        MakeVirtualPurchaseResponse bought = Call(a => NeutronBackend.MakeVirtualPurchase("pack", a.Ok, a.Fail)).Get<MakeVirtualPurchaseResponse>();
        Assert.Equal(60, bought.Costs.Currencies.Single().Amount);
        // The item IDs the purchase reports are the ones now in the inventory, in the same order.
        Assert.Equal(bought.Rewards.Items.Single().ItemIDs, Items().Select(i => i.ItemID));
        // 100 starting coins less the 60 cost leaves 40.
        Assert.Equal(40, Coins());
        // A second pack needs 60 but only 40 remain, so it is refused.
        Assert.True(Call(a => NeutronBackend.MakeVirtualPurchase("pack", a.Ok, a.Fail)).Err<MakeVirtualPurchaseError>().PurchaseCostsNotMet);
        Assert.Equal("sword", Call(a => NeutronBackend.GetVirtualPurchaseDefinitions(a.Ok, a.Fail)).Get<GetVirtualPurchaseDefinitionsResponse>()
            .Definitions.Single().Rewards.Items.Single().ItemDefinition.Key);
        Assert.Equal("google.chest", Call(a => NeutronBackend.GetRealMoneyPurchaseDefinitions(a.Ok, a.Fail)).Get<GetRealMoneyPurchaseDefinitionsResponse>()
            .Definitions.Single().GoogleID);
        // Made-up receipts and signatures are judged NotValid, nothing is redeemed, and the
        // balance stays at 40 instead of gaining the chest's 400.
        Assert.Equal(NeutronBackend.StatusString.NotValid,
            Call(a => NeutronBackend.ValidateAppleIap("receipt", "ios.chest", "t1", a.Ok, a.Fail)).Get<ValidateAppleIapResponse>().Status);
        Assert.Equal(NeutronBackend.StatusString.NotValid,
            Call(a => NeutronBackend.ValidateGoogleIap("data", "signature", "google.chest", a.Ok, a.Fail)).Get<ValidateGoogleIapResponse>().Status);
        Assert.False(Call(a => NeutronBackend.RedeemAppleIap("chest", "receipt", "ios.chest", "t1", a.Ok, a.Fail)).Get<RedeemAppleIapResponse>().Redeemed);
        Assert.False(Call(a => NeutronBackend.RedeemGoogleIap("chest", "data", "signature", "google.chest", a.Ok, a.Fail)).Get<RedeemGoogleIapResponse>().Redeemed);
        Assert.Equal(40, Coins());
    }

    [Fact]
    public void B5_ScoresAndRanking()
    {
        // Bob scores 500 first; creating ann then moves the session to her.
        NewPlayer("bob");
        Call(a => NeutronBackend.AddScore(500, "main", a.Ok, a.Fail)).Get<AddScoreResponse>();
        NewPlayer("ann");
        Assert.Equal(1, Call(a => NeutronBackend.AddScore(900, "main", a.Ok, a.Fail)).Get<AddScoreResponse>().Rank);
        // Adding 100 after 900 still reports 900, so the stored score is the best one, not the
        // latest or the sum.
        Assert.Equal(900, Call(a => NeutronBackend.AddScore(100, "main", a.Ok, a.Fail)).Get<AddScoreResponse>().Score);
        GetPlayerScoreResponse own = Call(a => NeutronBackend.GetPlayerScore("main", a.Ok, a.Fail)).Get<GetPlayerScoreResponse>();
        Assert.Equal((900, 1), (own.Score, own.Rank));
        // Scores come back highest first: ann's 900 ahead of bob's 500.
        Assert.Equal(new[] { "ANN", "BOB" }, Call(a => NeutronBackend.GetScores("main", 0, a.Ok, a.Fail)).Get<GetScoresResponse>().Scores.Select(s => s.DisplayName));
        Assert.Equal(new[] { 900, 500 }, Call(a => NeutronBackend.GetTopRanking(a.Ok, a.Fail)).Get<GetTopRankingResponse>().Ranking.Select(s => s.Score));
        Assert.Equal(new[] { 1, 2 }, Call(a => NeutronBackend.GetNearRanking(0, 1, a.Ok, a.Fail)).Get<GetNearRankingResponse>().Ranking.Select(s => s.Rank));
        // A leaderboard key the server does not know gives LeaderboardCouldNotBeFound.
        Assert.True(Call(a => NeutronBackend.GetPlayerScore("weekly", a.Ok, a.Fail)).Err<GetPlayerScoreError>().LeaderboardCouldNotBeFound);
    }

    [Fact]
    public void B6_MessagesSendListMarkDeleteAndSpecial()
    {
        // Ann is created last, so the message goes out from ann to bob.
        string bob = NewPlayer("bob");
        NewPlayer("ann");
        Call(a => NeutronBackend.SendMessageFromPlayer(bob, "Hi", "Race me", a.Ok, a.Fail)).Get<SendMessageFromPlayerResponse>();
        // Reading bob's inbox needs his session, so the test logs him back in.
        Call(a => NeutronBackend.LogInUsingUserName("bob", "secret1", a.Ok, a.Fail)).Get<LogInUsingUserNameResponse>();
        PlayerMessage message = Messages(true).Single();
        Assert.Equal("Race me", message.Text);
        Call(a => NeutronBackend.MarkMessageAsRead(message.MessageID, a.Ok, a.Fail)).Get<MarkMessageAsReadResponse>();
        // Once marked read, the message drops out of the unread list, and once deleted (720), out
        // of the full list too.
        Assert.Empty(Messages(true));
        Call(a => NeutronBackend.DeleteMessage(message.MessageID, a.Ok, a.Fail)).Get<DeleteMessageResponse>();
        Assert.Empty(Messages(false));
        // Deleting the same message again is refused with MessageNotFound.
        Assert.True(Call(a => NeutronBackend.DeleteMessage(message.MessageID, a.Ok, a.Fail)).Err<DeleteMessageError>().MessageNotFound);
        string special = Call(a => NeutronBackend.SendSpecialMessage("Help", "Lost my sword", a.Ok, a.Fail)).Get<SendSpecialMessageResponse>().MessageID;
        // The special message is recorded as coming from bob, the player logged in at that point.
        Assert.Equal((bob, "Lost my sword"), server.SpecialMessages.Where(m => m.ID == special).Select(m => (m.From, m.Text)).Single());
    }

    [Fact]
    public void B7_AdditionalPlayerInfoGetAndUpdate()
    {
        string id = NewPlayer("ann");
        // The update names the player by its ID along with the new counters.
        UpdateAdditionalPlayerInfoRequestDescription update = new UpdateAdditionalPlayerInfoRequestDescription { NeutronID = id, Kills = 3, Wins = 2, Score1 = 40 };
        Assert.Equal(3, Call(a => NeutronBackend.UpdateAdditionalPlayerInfo(update, a.Ok, a.Fail)).Get<UpdateAdditionalPlayerInfoResponse>().Kills);
        // A score on the server's ranking key is what makes IsInTopRank true below.
        Call(a => NeutronBackend.AddScore(10, server.RankingKey, a.Ok, a.Fail)).Get<AddScoreResponse>();
        GetAdditionalPlayerInfoResponse info = Call(a => NeutronBackend.GetAdditionalPlayerInfo(id, a.Ok, a.Fail)).Get<GetAdditionalPlayerInfoResponse>();
        // Currency1 reads 100, the same as the starting coin balance.
        Assert.Equal(("ANN", 100, 3, 2, 40, true), (info.DisplayName, info.Currency1, info.Kills, info.Wins, info.Score1, info.IsInTopRank));
    }

    [Fact]
    public void B8_JsonEncryptionBothWays()
    {
        string serverPublic, serverPrivate, clientPublic, clientPrivate;
        // Two key pairs: requests are encrypted with the server's public key, and responses with
        // the client's.
        using (RSA serverKey = RSA.Create(1024), clientKey = RSA.Create(1024))
        {
            (serverPublic, serverPrivate) = (serverKey.ToXmlString(false), serverKey.ToXmlString(true));
            (clientPublic, clientPrivate) = (clientKey.ToXmlString(false), clientKey.ToXmlString(true));
        }
        // The server decrypts each request with its private key and encrypts each response with
        // the client's public key, mirroring the client settings below.
        server.RequestDecoder = json => JsonEncrypter.DecryptJson(json, serverPrivate);
        server.ResponseEncoder = json => JsonEncrypter.EncryptJson(json, clientPublic);
        UseBackend(server.Url, neutron =>
        {
            neutron.UseJsonEncryption = neutron.UseJsonDecryption = true;
            neutron.RSAEncryptionPublicXML = serverPublic;
            neutron.RSADecryptionPrivateXML = clientPrivate;
        });
        // A NeutronID starting with "N" can only arrive if both directions encrypted and decrypted
        // correctly.
        Assert.StartsWith("N", NewPlayer("ann"));
    }

    [Fact]
    public void QueueSendsTheNextRequestOnlyAfterTheLastAnswered()
    {
        NewPlayer("bob");
        NewPlayer("ann");
        string name = null;
        // Both requests are issued before any frame runs, so the second waits behind the first;
        // the failure callbacks are null.
        NeutronBackend.LogInUsingUserName("bob", "secret1", (q, r) => { }, null);
        NeutronBackend.GetAdditionalPlayerInfo(null, (q, r) => name = r.DisplayName, null);
        Assert.True(Player.RunUntil(() => name != null));
        // Built after the log-in answered, so it carried bob's new session.
        Assert.Equal("BOB", name);
    }

    [Fact]
    public void SessionHeadersAreSentAfterLogInAndDroppedAfterLogOut()
    {
        // Before any log-in there is no session, so the token is reported invalid.
        Assert.True(Call(a => NeutronBackend.GetInventory(a.Ok, a.Fail)).Err<GetInventoryError>().InvalidConnectAccessToken);
        NewPlayer("ann");
        Assert.Empty(Items());
        Call(a => NeutronBackend.LogOut(a.Ok, a.Fail)).Get<LogOutResponse>();
        GetInventoryError error = Call(a => NeutronBackend.GetInventory(a.Ok, a.Fail)).Err<GetInventoryError>();
        // No headers at all, rather than the ended session's.
        Assert.True(error.InvalidConnectAccessToken && !error.ExpiredConnectAccessToken);
    }

    [Fact]
    public void UnsendableRequestsGiveMinusOneAndTheQueueGoesOn()
    {
        // An empty server address leaves requests that cannot be sent.
        UseBackend("");
        Answer first = new Answer(), second = new Answer();
        NeutronBackend.GetInventory(first.Ok, first.Fail);
        NeutronBackend.GetInventory(second.Ok, second.Fail);
        // Waiting on the second answer shows the queue moved past the first failure; both report
        // ErrorStatus -1.
        Assert.True(Player.RunUntil(() => second.Done));
        Assert.Equal(new[] { -1, -1 }, new[] { first.Err<GetInventoryError>().ErrorStatus, second.Err<GetInventoryError>().ErrorStatus });
    }

    [Fact]
    public void ARequestWithoutABodyIsAnsweredAndTheQueueGoesOn()
    {
        // The Backend is built directly on the component, with queueing on, to send raw requests.
        var queue = new BackendAPI.Backend(server.Url, backend.GetComponent<NeutronBackend>(), useRequestQueue: true);
        long first = 0, second = 0;
        // A GET with no body still gets an answer, 405 here, and the POST behind it (799) is
        // answered too.
        queue.Request("/inventory/get", BackendAPI.RequestMethod.GET, null, (q, r) => first = r.ResponseCode);
        queue.Request("/inventory/get", BackendAPI.RequestMethod.POST, "{}", (q, r) => second = r.ResponseCode);
        Assert.True(Player.RunUntil(() => second != 0));
        Assert.Equal(405, first);
    }

    [Fact]
    public void HttpErrorStatusReachesTheErrorCallback()
    {
        // Adding "/v0" to the base address sends requests to paths the server does not serve, so
        // they fail with 404.
        UseBackend(server.Url + "/v0");
        GetInventoryError error = Call(a => NeutronBackend.GetInventory(a.Ok, a.Fail)).Err<GetInventoryError>();
        Assert.Equal(404, error.ErrorStatus);
        Assert.Contains("404", error.ErrorMessage);
    }

    [Fact]
    public void AutoLogInUsesTheCredentialsALogInStored()
    {
        string id = NewPlayer("ann");
        Call(a => NeutronBackend.LogInUsingUserName("ann", "secret1", a.Ok, a.Fail)).Get<LogInUsingUserNameResponse>();
        // The value stored under "neutronid" is not the plain ID.
        Assert.NotEqual(id, PlayerPrefs.GetString("neutronid"));
        Player.Reset();
        UseBackend(server.Url);
        // The plain ID still reads back after Player.Reset and a new backend, so the log-in's
        // credentials persist in the prefs file.
        Assert.Equal(id, NeutronBackend.GetStoredNeutronID());
        Call(a => NeutronBackend.AutoLogIn(a.Ok, a.Fail)).Get<LogInUsingNeutronIDResponse>();
        // An empty inventory, rather than an error, shows the auto log-in set a working session.
        Assert.Empty(Items());
    }

    [Fact]
    public void CreatePlayerRefusesShortOrEmptyPasswordAndBadEmailWithoutARequest()
    {
        // These calls go without Call or RunUntil, so Err's Done check proves each refusal came
        // back before any frame ran.
        Answer shortPassword = new Answer(), emptyPassword = new Answer(), badEmail = new Answer();
        // "abc" is too short, "" is empty, and "ann.example.com" has no "@".
        NeutronBackend.CreatePlayer(Description("ann", "abc"), shortPassword.Ok, shortPassword.Fail);
        NeutronBackend.CreatePlayer(Description("ann", ""), emptyPassword.Ok, emptyPassword.Fail);
        NeutronBackend.CreatePlayer(Description("ann", email: "ann.example.com"), badEmail.Ok, badEmail.Fail);
        Assert.Contains("password", shortPassword.Err<CreatePlayerError>().ErrorMessage);
        Assert.Contains("password", emptyPassword.Err<CreatePlayerError>().ErrorMessage);
        Assert.Contains("email", badEmail.Err<CreatePlayerError>().ErrorMessage);
        NewPlayer("ann");
        // Changing to an empty password is refused in the same way.
        Assert.Contains("password", Call(a => NeutronBackend.ChangePassword("secret1", "", a.Ok, a.Fail)).Err<ChangePasswordError>().ErrorMessage);
    }
}
