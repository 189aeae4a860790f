using System;
using System.IO;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh start of the host's scenes on a prefs file of its own, driven by typed commands.
public abstract class GameSceneTest : IDisposable
{
    protected readonly string Prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".prefs");

    protected GameSceneTest(int seed = 1)
    {
        UnityEngine.Random.InitState(seed);
        Scenes.Start(Prefs);
    }

    public void Dispose() => File.Delete(Prefs);

    protected static void Run(params string[] lines) { foreach (var line in lines) Commands.Run(line); }
}
