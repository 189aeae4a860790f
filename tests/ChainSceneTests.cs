/*
 * Plays the two chain demo scenes, "Controller" and "Brivilio", and checks how grandmas join the
 * robot, hold hands, slide with it and fall away. Each test calls Start first, so the named scene
 * and its objects exist before anything is read. Text commands such as swipe, key and wait then
 * advance the scene between direct reads of its components. Each assertion therefore depends on
 * the commands and waits before it, and positions are compared to three decimal places.
 */
using System.IO;
using System.Linq;
using Host;
using RootMotion.Demos;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ChainSceneTests
{
    static void Start(string scene)
    {
        Scenes.Start(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        // A successful scene switch echoes its own command text back, so any other reply fails the
        // test before the scene is used.
        Assert.Equal("scene " + scene, Commands.Run("scene " + scene));
    }

    /// <summary>
    /// The grandma lists hold plain objects; each entry is cast to Transform here, and anything
    /// else throws.
    /// </summary>
    static float X(object grandma) => ((Transform)grandma).position.x;

    [Fact]
    public void ControllerChainSlidesKeysAndGrandmas()
    {
        Start("Controller");
        var c = Controller.Instance;
        var robot = c.Robot;
        float x0 = robot.position.x;
        // Seven matches the four right plus three left grandmas, and the later expected 5 is again
        // the count: 9 after two adds, minus the 4 removed.
        Assert.Equal(7, c.Health);
        Assert.Equal(4, c.GrandmasRightHand.Count);
        Assert.Equal(3, c.GrandmasLeftHand.Count);
        Assert.All(c.GrandmasRightHand.ToArray(), g => Assert.True(X(g) > x0));
        Assert.All(c.GrandmasLeftHand.ToArray(), g => Assert.True(X(g) < x0));
        // Each chain's end keeps its outer hand free; every other grandma holds her outer neighbour.
        Assert.Equal(new[] { 1f, 1f, 1f, 0f }, c.GrandmasRightHand.ToArray().Select(g => ((Transform)g).GetComponent<FullBodyBipedIK>().solver.rightHandEffector.positionWeight));
        Assert.Equal(new[] { 1f, 1f, 0f }, c.GrandmasLeftHand.ToArray().Select(g => ((Transform)g).GetComponent<FullBodyBipedIK>().solver.leftHandEffector.positionWeight));

        // The nearest grandma follows a slide within a frame, the farthest one a frame later.
        var near = (Transform)c.GrandmasRightHand[0];
        var far = (Transform)c.GrandmasRightHand[3];
        float nearX = near.position.x, farX = far.position.x;
        Commands.Run("swipe right");
        Assert.Equal(nearX - 1f, near.position.x, 3);
        Assert.Equal(farX, far.position.x, 3);
        Commands.Run("wait 0.1");
        Assert.Equal(farX - 1f, far.position.x, 3);
        Assert.Equal(x0 - 1f, robot.position.x, 3);
        // Four more right swipes would reach x0 - 5, but the robot stops at x0 - 3, so the slide
        // is clamped three units from the start. Seven left swipes from there likewise stop at x0
        // + 3.
        for (int i = 0; i < 4; i++) Commands.Run("swipe right");
        Commands.Run("wait 0.5");
        Assert.Equal(x0 - 3f, robot.position.x, 3);
        for (int i = 0; i < 7; i++) Commands.Run("swipe left");
        Commands.Run("wait 0.5");
        Assert.Equal(x0 + 3f, robot.position.x, 3);
        Assert.Equal(farX + 3f, far.position.x, 3);

        var target = (Transform)c.HandsTargetLeft[0];
        float y = target.position.y;
        Commands.Run("key S");
        Assert.True(target.position.y < y - 3f);

        Commands.Run("key P");
        Assert.Equal(0f, Time.timeScale);
        Commands.Run("key P");
        Assert.Equal(1f, Time.timeScale);

        var hand = target.Find("Bip002 L Hand");
        Commands.Run("key RightArrow");
        Assert.True(hand.localPosition.x < -0.1f);
        Commands.Run("wait 1");
        Commands.Run("key LeftArrow");
        Assert.True(hand.localPosition.x > 0.1f);

        // The first add is expected on the left, which had three, and the second on the right,
        // which had four.
        c.AddGrandma();
        Assert.Equal(4, c.GrandmasLeftHand.Count);
        c.AddGrandma();
        Assert.Equal(5, c.GrandmasRightHand.Count);

        // Touching the second right grandma sends her and the three beyond her back.
        var touched = (Transform)c.GrandmasRightHand[1];
        float z = touched.position.z;
        // Of five right grandmas only index 0 stays, so the touched one and the three beyond her
        // go, along with their hand targets. Health drops from 9 to 5, and tab is expected to hold
        // four entries.
        c.RemoveGrandmaAtPosition(touched.gameObject);
        Assert.Single(c.GrandmasRightHand);
        Assert.Single(c.HandsTargetRight);
        Assert.Equal(5, c.Health);
        Assert.Equal(4, c.tab.Count);
        Assert.False(touched.GetComponent<FullBodyBipedIK>().enabled);
        Commands.Run("wait 0.5");
        Assert.True(touched.position.z < z - 3f);

        Commands.Run("key Y");
        Assert.Equal("game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BrivilioGrandmasTakeTheNearestHandAndArrowsMoveTheRobot()
    {
        Start("Brivilio");
        var robot = Object.FindObjectOfType<BrivilioController>().Robot;
        var robotIK = robot.GetComponent<FullBodyBipedIK>();
        var kids = GameObject.Find("GrandmaKids").transform;
        // After 1.1 seconds the single HoldingHands link is expected to hold the robot's right
        // hand.
        Commands.Run("wait 1.1");
        var first = Assert.Single(Object.FindObjectsOfType<HoldingHands>());
        Assert.Same(robotIK, first.rightHandChar);

        Commands.Run("key C");
        var left = kids.GetChild(1);
        Assert.True(left.position.x < robot.position.x);
        // The second grandma has no link at 0.9 seconds and has one by 1.1, so joining takes
        // between those times.
        Commands.Run("wait 0.9");
        Assert.Single(Object.FindObjectsOfType<HoldingHands>());
        Commands.Run("wait 0.2");
        var second = Object.FindObjectsOfType<HoldingHands>()[1];
        Assert.Same(left.GetComponent<FullBodyBipedIK>(), second.rightHandChar);
        Assert.Same(robotIK, second.leftHandChar);

        // The next one goes right, nearer the first grandma than the robot.
        Commands.Run("key C");
        Assert.Equal(robot.position.x + 2f, kids.GetChild(2).position.x, 3);
        Commands.Run("wait 1.1");
        var third = Object.FindObjectsOfType<HoldingHands>()[2];
        Assert.Same(first.leftHandChar, third.rightHandChar);
        Assert.Same(kids.GetChild(2).GetComponent<FullBodyBipedIK>(), third.leftHandChar);

        float x0 = robot.position.x;
        Assert.NotNull(GameObject.Find("PanelArrows"));
        Commands.Run("key RightArrow");
        Assert.Null(GameObject.Find("PanelArrows"));
        // As in the Controller scene, moves clamp at three units each way: five right presses give
        // x0 - 3, seven left presses x0 + 3.
        for (int i = 0; i < 4; i++) Commands.Run("key RightArrow");
        Assert.Equal(x0 - 3f, robot.position.x, 3);
        for (int i = 0; i < 7; i++) Commands.Run("key LeftArrow");
        Assert.Equal(x0 + 3f, robot.position.x, 3);
    }
}
