using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using NeutronBackendAPI;
using NeutronBackendAPI.JsonObjects;
using NeutronServer;
using UnityEngine;

// Starts the server stand-in on a free loopback port and calls it through NeutronBackend, printing each answer.
static class Program
{
    static bool answered;

    static void Main()
    {
        Player.PlayerPrefsPath = Path.Combine(Path.GetTempPath(), "neutron-example.prefs");
        // Removing the file drops values saved by an earlier run; File.Delete raises no error when
        // the file is absent.
        File.Delete(Player.PlayerPrefsPath);
        Player.Reset();

        Server server = new Server(Server.FreePort());
        server.DefineCurrency("coins", "Coins", 100, 0);
        server.DefineItem("sword", "Sword");
        server.Start();
        Console.WriteLine("server stand-in at " + server.Url);

        // Inactive until ServerIP is set, as the inspector would have set it before Awake.
        GameObject go = new GameObject("NeutronBackend");
        go.SetActive(false);
        go.AddComponent<NeutronBackend>().ServerIP = server.Url;
        go.SetActive(true);

        // Stays null if create player fails, and the message step then sends with a null ID.
        string neutronID = null;
        CreatePlayerRequestDescription player = new CreatePlayerRequestDescription
            { UserName = "ann", DisplayName = "Ann", Email = "ann@example.com", Password = "secret1", Country = "US" };
        Step("create player", () => NeutronBackend.CreatePlayer(player, (q, r) => { neutronID = r.NeutronID; Ok(q, r); }, Failed));
        Step("log in by email", () => NeutronBackend.LogInUsingEmail("ann@example.com", "secret1", Ok, Failed));
        Step("get coins", () => NeutronBackend.GetCurrencyBalance(new List<string> { "coins" }, Ok, Failed));
        Step("add 50 coins", () => NeutronBackend.AddCurrencyBalance("coins", 50, Ok, Failed));
        Step("add a sword", () => NeutronBackend.AddInventoryItem("sword", Ok, Failed));
        Step("get inventory", () => NeutronBackend.GetInventory(Ok, Failed));
        Step("add score 1200", () => NeutronBackend.AddScore(1200, server.RankingKey, Ok, Failed));
        Step("top ranking", () => NeutronBackend.GetTopRanking(Ok, Failed));
        Step("send a message to oneself", () => NeutronBackend.SendMessageFromPlayer(neutronID, "Hello", "Welcome aboard", Ok, Failed));
        Step("get messages", () => NeutronBackend.GetMessages(false, true, 0, Ok, Failed));
        Step("log out", () => NeutronBackend.LogOut(Ok, Failed));
        Step("get coins after log-out", () => NeutronBackend.GetCurrencyBalance(new List<string> { "coins" }, Ok, Failed));

        server.Stop();
    }

    // Makes the call, then runs engine frames until its callback has answered.
    static void Step(string what, Action call)
    {
        Console.WriteLine(what);
        // Cleared before the call, so a callback that fires during call() itself still counts as
        // the answer.
        answered = false;
        call();
        if (!Player.RunUntil(() => answered)) Console.WriteLine("  no answer");
    }

    static void Ok<TRequest, TResponse>(TRequest request, TResponse response)
    {
        Console.WriteLine("  " + JsonMapper.ToJson(response));
        answered = true;
    }

    static void Failed<TRequest, TError>(TRequest request, TError error) where TError : NeutronBackendError
    {
        Console.WriteLine("  error " + error.ErrorStatus + ": " + error.ErrorMessage);
        answered = true;
    }
}
