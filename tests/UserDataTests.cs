using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UserDataTests
{
    static void Start(string prefs)
    {
        Player.Reset();
        Player.PlayerPrefsPath = prefs;
        new GameObject("UserData").AddComponent<UserData>();
    }

    [Fact]
    public void ProgressStartsWithDefaultsAndSurvivesARestart()
    {
        var prefs = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Start(prefs);
        Assert.Equal(1000, UserData.Currency);
        Assert.True(File.Exists(prefs));

        UserData.BuyRobot(2, 300);
        UserData.SetCurrentRobot(3);
        Assert.Equal(0, UserData.CurrentRobot);
        UserData.SetCurrentRobot(2);

        Start(prefs);
        Assert.Equal(700, UserData.Currency);
        Assert.True(UserData.RobotAvailableState[2]);
        Assert.False(UserData.RobotAvailableState[3]);
        Assert.Equal(2, UserData.CurrentRobot);
    }
}
