/*
 * Checks the host's game scene as a player meets it: startup and saved settings, starting a match,
 * swiping the line, and the street's moving props. Each test gets fresh scenes and a prefs file of
 * its own from GameSceneTest. The helpers read UI positions by anchored y, and read the robot's x
 * through the line controller, whose GetMoreImportantObject the tests treat as the robot.
 */
using System;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Jobs G1-G3 and G15: the host's scenes, started and driven as a player would.
public class HostTests : GameSceneTest
{
    static Transform Find(string name) => GameObject.Find(name).transform;
    static float Y(string name) => ((RectTransform)Find(name)).anchoredPosition.y;
    static PeopleLineController Line => GameController.Instance.peopleLineController;
    static float RobotX => Line.GetMoreImportantObject().transform.position.x;

    [Fact]
    public void G1_StartLoadsTheGameSceneMenuProgressAndSettings()
    {
        Assert.Equal("game", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("Loading"));
        Assert.Equal(1000, UserData.Currency);
        Assert.True(BackgroundMusicManager.Instance.IsBackgroundMusicOn());
        // The Play button starts far below the screen and is expected at y 0 a second later.
        Assert.True(Y("Play") < -3000f);
        Run("wait 1");
        Assert.Equal(0f, Y("Play"));
        Assert.Equal("1000", Find("Currency").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.True(Y("Back") < -3000f);

        // The next start reads what this run saved.
        PlayerPrefs.SetInt("currency", 1234);
        PlayerPrefs.SetInt("BackgroundMusic", 0);
        PlayerPrefs.Save();
        // Restarting on the same prefs path makes the new scenes read the values saved just above.
        Scenes.Start(Prefs);
        Assert.Equal(1234, UserData.Currency);
        Assert.False(BackgroundMusicManager.Instance.IsBackgroundMusicOn());
    }

    [Fact]
    public void G2_PlayFormsTheLineScrollsSpeedsUpAndCounts()
    {
        var road = Find("Road1");
        Run("click Play");
        Assert.True(GameController.Instance.IsGameStarted);
        Assert.Equal(3, Line.GetObjectsCountInTheLine());
        Assert.NotNull(Line.GetMoreImportantObject().GetComponent<RobotWeapon>());
        Run("wait 3.5");
        var counters = UnityEngine.Object.FindObjectOfType<Counters>();
        Assert.True(road.position.z < 45f - 30f);
        Assert.True(GameSpeedChanger.Instance.TotalFactor > 1f);
        Assert.Equal(3f, counters.Meters);
        Assert.True(counters.Points > 0);
    }

    [Fact]
    public void G3_SwipesMoveTheLineOneStepUntilTheEdge()
    {
        // Before a match the line is empty, and a swipe moves nothing.
        var log = new System.IO.StringWriter();
        // Logs from swipes on the empty line go to a writer. Output is put back before the
        // assertion, so a failure here does not leave later tests logging into it.
        Debug.Output = log;
        Run("swipe left", "swipe right");
        Debug.Output = Console.Error;
        Assert.DoesNotContain("Exception", log.ToString());

        Run("click Play", "wait 0.5");
        var x = RobotX;
        Run("swipe left", "wait 0.7");
        Assert.InRange(RobotX, x - 1.1f, x - 0.9f);
        // The show listing gives the robot's x to one decimal; Invariant keeps the decimal point
        // fixed whatever the culture.
        Assert.Contains(FormattableString.Invariant($"{RobotX:F1} robot"), Commands.Run("show"));
        // Of these two left swipes only one moves the robot, to two steps from the start; the
        // other meets the edge.
        Run("swipe left", "wait 0.7", "swipe left", "wait 0.7");
        Assert.InRange(RobotX, x - 2.1f, x - 1.9f);
        Run("swipe right", "wait 0.7");
        Assert.InRange(RobotX, x - 1.1f, x - 0.9f);
    }

    [Fact]
    public void G15_CrossingStreetObjectsExpireAndPropsRun()
    {
        var cars = Player.Objects.Where(g => g.name == "Car(Clone)").ToArray();
        Run("wait 3");
        var car = cars.First(c => c.activeSelf);
        var from = car.transform.position;
        Run("wait 0.5");
        Assert.True(car.transform.position.x > from.x);
        // Frames are stepped one at a time, at most 300, until the car deactivates.
        for (int i = 0; i < 300 && car.activeSelf; i++) Player.Frame();
        Assert.False(car.activeSelf);

        Assert.True(Find("Windmill").rotation != Quaternion.identity);
        Assert.True(Find("Cloud").position.x > -20f);
        Assert.True(Find("Play").localScale != Vector3.one);
        Assert.EndsWith("fps", GUI.lastLabel);
    }
}
