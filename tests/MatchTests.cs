/*
 * Plays matches in the host's game scene frame by frame and checks shooting, obstacles, kids
 * joining and leaving the line, coins, the payout and the doubled reward. The helpers read the
 * line, robot and obstacles from the game's singletons. They step Player.Frame through Until or
 * Defend, whose time limits count sixty frames per simulated second, and they tap obstacles by
 * projecting them to screen coordinates. Incoming and CoinOnTheRobot assert while waiting, so a
 * wait that runs out fails the test right there. Negative line places are read as out of the line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using TMPro;
using UnityEngine;
using VolumetricLines;
using Xunit;
using static TagsAndNamesHolder;

// Jobs G4-G9: a match in the host's game scene, played as a player would; then the rules they rest on.
public class MatchTests : GameSceneTest
{
    static PeopleLineController Line => GameController.Instance.peopleLineController;
    static GameObject Robot => Line.GetMoreImportantObject();
    static List<GameObject> Obstacles => Shooter.Instance.ObstaclesOnScene;
    static Counters Counters => UnityEngine.Object.FindObjectOfType<Counters>();
    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static GameObject Tagged(string tag) => Player.Objects.FirstOrDefault(g => g.CompareTag(tag) && g.activeSelf);
    static int Count => Line.GetObjectsCountInTheLine();
    static int Place(GameObject go) => Line.GetPositionInTheLine(go);
    static GameObject Member(int position) => Player.Objects.First(g => Place(g) == position);
    static bool Ended() => Until(() => !GameController.Instance.IsGameStarted);

    // Frames until done, at most the given simulated seconds.
    static bool Until(Func<bool> done, float seconds = 20f)
    {
        // Twenty seconds allow 1200 frames; done is checked once more after the loop so a
        // condition met on the last frame still counts.
        for (int i = 0; i < seconds * 60 && !done(); i++) Player.Frame();
        return done();
    }

    // As Until, tapping now and then on an obstacle that comes near the line.
    static bool Defend(Func<bool> done, float seconds = 30f)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++)
        {
            var near = Obstacles.FirstOrDefault(o => o.transform.position.z is > 8f and < 25f);
            // On every twentieth iteration with an obstacle between z 8 and 25, a tap takes the
            // place of that iteration's frame step.
            if (near != null && i % 20 == 0) TapOn(near); else Player.Frame();
        }
        return done();
    }

    static GameObject Incoming()
    {
        Assert.True(Until(() => Obstacles.Any(o => o.transform.position.z is > 10f and < 30f)));
        // No frame runs between the wait and this search, so the obstacle Until saw is still
        // inside the window.
        return Obstacles.First(o => o.transform.position.z is > 10f and < 30f);
    }

    // The first coin that comes, put where the robot touches it.
    static GameObject CoinOnTheRobot()
    {
        GameObject coin = null;
        // The lambda stores what it finds, so the coin that ended the wait is the one moved and
        // returned.
        Assert.True(Until(() => (coin = Tagged(COIN)) != null));
        coin.transform.position = Robot.transform.position + Vector3.up;
        return coin;
    }

    static void TapOn(GameObject target)
    {
        var at = Camera.main.WorldToScreenPoint(target.transform.position);
        // Invariant formatting keeps the tap command's text the same whatever the culture.
        Run(FormattableString.Invariant($"tap {at.x} {at.y}"));
    }

    [Fact]
    public void G4_ATapOnAnObstacleFiresTheRobotsWeaponThenItReloads()
    {
        Run("wait 1", "click ChooseRobot", "wait 2");
        Assert.True(Find<ParticleSystem>("DemoBolt").isPlaying);
        Run("click Back", "wait 1.5", "click Play");
        var charge = Robot.GetComponentInChildren<VolumetricLineBehavior>();
        var target = Incoming();
        TapOn(target);
        // A hit obstacle is expected parked below y -90 and out of the obstacle list, with the
        // bolt effect playing.
        Assert.True(target.transform.position.y < -90f && !Obstacles.Contains(target) && Find<ParticleSystem>("Bolt").isPlaying);

        Run("wait 0.5");
        // Half a second after a shot the charge line is nearly empty and a tap fires nothing. Two
        // seconds later it is full again and a tap removes its target.
        Assert.Equal(0.05f, charge.EndPos.y, 3);
        var next = Incoming();
        TapOn(next);
        Assert.Contains(next, Obstacles);
        Run("wait 2");
        Assert.Equal(1f, charge.EndPos.y, 3);
        next = Incoming();
        TapOn(next);
        Assert.DoesNotContain(next, Obstacles);
    }

    [Fact]
    public void G5_ThrownObstaclesKnockKidsOutAndLeaveThroughTheDeathWall()
    {
        Run("click Play");
        var kids = Player.Objects.Where(g => g.CompareTag(LINE_OBJECT) && g != Robot).ToList();
        var thrown = new Dictionary<GameObject, Vector3>();
        // TryAdd keeps each obstacle's first seen position, so the values show where obstacles
        // appear: some at z 40, others at z 20 and height 0.5.
        Assert.True(Until(() => { foreach (var o in Obstacles) thrown.TryAdd(o, o.transform.position); return Count < 3; }));
        Assert.Contains(thrown.Values, at => at.z == 40f);
        Assert.Contains(thrown.Values, at => at.z == 20f && at.y == 0.5f);
        var knocked = kids.Single(k => Place(k) < 0);
        // The obstacle nearest the knocked-out kid is taken as the one that hit her.
        var hitter = Obstacles.OrderBy(o => (o.transform.position - knocked.transform.position).sqrMagnitude).First();
        Assert.NotNull(Robot);

        // It must pass z -10.5 within three seconds, and is then expected still active but out of
        // the obstacle list.
        Assert.True(Until(() => hitter.transform.position.z < -10.5f, 3f));
        Assert.True(hitter.activeSelf);
        Assert.DoesNotContain(hitter, Obstacles);
    }

    [Fact]
    public void G6_FreeKidsJoinTheLineAndThoseBehindTheDeathWallGoBackToThePool()
    {
        Run("click Play");
        GameObject free = null;
        Assert.True(Defend(() => (free = Tagged(FREE_LINE_OBJECT)) != null));
        int before = 0;
        // before is refreshed on every step while the kid is still free, so it holds the line
        // count just before she joins.
        Assert.True(Defend(() => { if (free.CompareTag(FREE_LINE_OBJECT)) before = Count; return !free.CompareTag(FREE_LINE_OBJECT); }));
        Assert.Equal(LINE_OBJECT, free.tag);
        Assert.Equal(before + 1, Count);
        Assert.Equal(-1, Place(free));
        Assert.True(Defend(() => !free.activeSelf, 1.5f));
    }

    [Fact]
    public void G7_CoinsTouchedByTheLineArePaidCountedAndShown()
    {
        Run("click Play");
        var counters = Counters;
        Assert.True(Defend(() => counters.CollectedCoins > 0));
        Assert.InRange(counters.CollectedCoins, 1, 4);
        Assert.True(Find<ParticleSystem>("FlyingCoin").gameObject.activeSelf);
        var (seen, last) = (0, 0f);
        // Ends once 2.7 seconds pass with no new coin; a coin counted at time 10 means waiting
        // until after 12.7.
        Assert.True(Defend(() => { if (counters.CollectedCoins != seen) (seen, last) = (counters.CollectedCoins, Time.time); return Time.time > last + 2.7f; }));
        Assert.Equal(counters.CollectedCoins.ToString(), Find<TextMeshProUGUI>("CoinCounter").text);
    }

    [Fact]
    public void G8_WithOnlyTheRobotLeftTheMatchEndsCountsAndPays()
    {
        Run("click Play");
        CoinOnTheRobot();
        Assert.True(Ended());
        Assert.Equal(1, Count);
        Assert.NotNull(Robot);
        var c = Counters;
        // The payout adds meters times the most kids, plus coins, to the starting 1000; 12 meters,
        // 3 kids and 2 coins give 1000 + 36 + 2 = 1038.
        int meters = (int)c.Meters, kids = c.MaxKids, paid = 1000 + meters * kids + c.CollectedCoins;
        Assert.Equal(paid, UserData.Currency);
        var road = GameObject.Find("Road0").transform.position;
        Run("wait 8");
        Assert.Equal(road, GameObject.Find("Road0").transform.position);
        var stats = (RectTransform)GameObject.Find("GameStatistics").transform;
        Assert.Equal(stats.rect.height, stats.anchoredPosition.y);
        string Result(string name) => GameObject.Find(name).transform.Find("Value").GetComponent<TextMeshProUGUI>().text;
        Assert.Equal(($"{meters}", $"{kids}", $"+ {meters * kids + c.CollectedCoins}"), (Result("MetersResult"), Result("KidsResult"), Result("PointsResult")));
        var target = Incoming();
        TapOn(target);
        Assert.Contains(target, Obstacles);

        Scenes.Start(Prefs);
        Assert.Equal(paid, UserData.Currency);
    }

    [Fact]
    public void G9_TheX2ButtonShowsOnlyWithAReadyAdAndDoublesThePoints()
    {
        Run("click Play");
        Assert.True(Ended());
        Run("wait 9");
        Assert.Equal(Vector3.zero, GameObject.Find("X2").transform.localScale);

        Scenes.Start(Prefs);
        // With the ad marked ready and its video as completing, the X2 button is expected to
        // appear after the match.
        MisaTia.Ads.Instance.adReady = MisaTia.Ads.Instance.rewardedVideoCompletes = true;
        var currency = UserData.Currency;
        Run("click Play");
        Assert.True(Ended());
        var c = Counters;
        int points = (int)c.Meters * c.MaxKids + c.CollectedCoins;
        Run("wait 9");
        Assert.Equal(Vector3.one, GameObject.Find("X2").transform.localScale);
        Run("click X2");
        // Currency was read before the match, so with X2 the match pays its points twice: 40
        // points give currency + 80.
        Assert.Equal(currency + points * 2, UserData.Currency);
    }

    // Each weapon removes the tapped obstacle its own way (at once or when its rocket, ray or shield gets
    // there; parked away or thrown up), with its explosion or impact and its sound.
    [Theory]
    [InlineData(0, "LightningWeaponSources", true, true)]
    [InlineData(1, "RocketLauncherWeaponSources", false, true)]
    [InlineData(2, "ForceFieldWeaponSources", true, false)]
    [InlineData(3, "ShieldWeaponSources", false, true)]
    [InlineData(4, "MultiRocketLauncherWeaponSources", false, true)]
    [InlineData(5, "LaserWeaponSources", false, true)]
    public void EachWeaponRemovesObstaclesItsOwnWay(int robot, string sound, bool atOnce, bool parked)
    {
        UserData.RobotAvailableState[robot] = true;
        UserData.SetCurrentRobot(robot);
        Run("click Play");
        // Weapon ids are expected one above the robot index, so robot 2 has weapon 3.
        Assert.Equal(robot + 1, GameController.Instance.ChosenWeaponID);
        var target = Incoming();
        TapOn(target);
        // Rows marked atOnce expect the target gone at the tap; the rest must lose it within three
        // seconds, and unparked targets are thrown upward.
        Assert.Equal(atOnce, !Obstacles.Contains(target));
        Assert.True(Until(() => !Obstacles.Contains(target), 3f));
        Assert.Equal(parked, target.transform.position.y < -90f);
        if (!parked) Assert.True(target.GetComponent<Rigidbody>().velocity.y > 0f);
        Assert.True(Player.Objects.Any(g => g.name == "Explosion(Clone)" && g.activeSelf) || Find<ParticleSystem>("Impact").isPlaying);
        // The sound field is read by name through reflection; each row names an AudioSource array
        // on PlaySound whose first source must have played a one-shot.
        Assert.NotNull(((AudioSource[])typeof(PlaySound).GetField(sound).GetValue(PlaySound.Instance))[0].lastOneShot);
    }

    // Rockets are rented, so shot after shot is fired by the pools' first objects.
    [Theory]
    [InlineData(1)]
    [InlineData(4)]
    public void FiredRocketsGoBackToTheirPools(int robot)
    {
        UserData.RobotAvailableState[robot] = true;
        UserData.SetCurrentRobot(robot);
        Run("click Play");
        int Rockets() => Player.Objects.Count(g => g.name == "Rocket(Clone)");
        // The rocket count before any shot must equal the count after three shots four seconds
        // apart, so shots add no rockets.
        var pooled = Rockets();
        for (int shot = 0; shot < 3; shot++)
        {
            TapOn(Incoming());
            Run("wait 4");
        }
        Assert.Equal(pooled, Rockets());
    }

    [Fact]
    public void WithDetachLineAHitKidTakesTheKidsBeyondItButObstaclesLeaveTheRobot()
    {
        Run("click Play");
        GameController.Instance.AddObjectToTheLine();
        GameController.Instance.AddObjectToTheLine();
        Line.DetachLine = true;
        Run("wait 1");
        // Two added kids make five; after a second the robot is expected at place 3, with kids at
        // places 4 and 5 beyond it.
        Assert.Equal(3, Place(Robot));
        var (robot, kid, beyond) = (Robot, Member(4), Member(5));
        var obstacle = Incoming();
        obstacle.transform.position = robot.transform.position + Vector3.up;
        Run("wait 0.1");
        Assert.Equal(5, Count);
        obstacle.transform.position = kid.transform.position + Vector3.up;
        Run("wait 0.1");
        // An obstacle on the robot left the count at five, but one on the kid at place 4 drops it
        // to three: she and the kid beyond leave, and the robot keeps place 3.
        Assert.Equal(3, Count);
        Assert.Equal((-1, -1, 3), (Place(kid), Place(beyond), Place(robot)));
    }

    [Fact]
    public void AFreeKidTouchingTheMovingLineJoinsAtItsPlaceWhenTheMoveEnds()
    {
        Run("click Play");
        GameObject free = null;
        Assert.True(Until(() => (free = Tagged(FREE_LINE_OBJECT)) != null));
        var left = Member(1);
        Run("swipe left");
        free.transform.position = left.transform.position + new Vector3(0f, 0f, 0.5f);
        Run("wait 0.05");
        Assert.Equal(LINE_OBJECT, free.tag);
        // She is tagged as a line member at once, but the count changes only after the move ends,
        // when she takes place 1 and pushes that kid to place 2.
        Assert.Equal(3, Count);
        Run("wait 0.3");
        Assert.Equal(4, Count);
        Assert.Equal(2, Place(left));
    }

    [Fact]
    public void ACoinTouchedByTheLineIsPaidOnce()
    {
        Run("click Play");
        var coin = CoinOnTheRobot();
        Run("wait 0.05");
        var paid = Counters.CollectedCoins;
        Assert.InRange(paid, 1, 4);
        coin.transform.position = Member(1).transform.position + Vector3.up;
        Run("wait 0.05");
        Assert.Equal(paid, Counters.CollectedCoins);
    }
}
