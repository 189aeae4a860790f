/*
 * Tests the game's run-time parts inside the host's game scene by driving frames and seconds
 * through Player and clicks through Commands. The pool test checks growth, return and timed
 * rental; the connect test checks weighted picks and the null result for unknown pools. The speed
 * test swaps in its own speed changer before play starts; the road test plays until the first road
 * is passed.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

// The game's own run-time parts in the host's game scene: pools, weighted pool choice, speed-up and the road queue.
public class RunTimeTests : GameSceneTest
{
    public RunTimeTests() : base(3) { }

    static ConnectPools Connect(params (string name, int chance)[] pools)
    {
        var connect = new GameObject("Connect").AddComponent<ConnectPools>();
        connect.PoolsNames = pools.Select(p => new ConnectPools.Pool { PoolName = p.name, ChanceToSpawn = p.chance }).ToArray();
        // Runs one frame so the new component's start-up code runs with the pools already set,
        // before any GetObject call.
        Player.Frame();
        return connect;
    }

    [Fact]
    public void PoolGrowsPastItsFreeObjectsTakesReturnsBackAndTakesBackRentedObjects()
    {
        var pool = ObjectPoolManager.Instance.Pool("Explosion");
        // Six gets are assumed to be more than the pool holds free, so it must create new objects.
        var taken = Enumerable.Range(0, 6).Select(i => pool.Get()).ToList();
        Assert.Equal(6, taken.Distinct().Count());
        Assert.All(taken, g => Assert.True(g.activeSelf));

        pool.Return(taken[2]);
        Assert.False(taken[2].activeSelf);
        Assert.Same(taken[2], pool.Get());

        var rented = pool.Rent(1f);
        Player.Run(0.9f);
        Assert.True(rented.activeSelf);
        // 0.9 plus 0.7 seconds passes the one-second rental, so the object is put back.
        Player.Run(0.7f);
        Assert.False(rented.activeSelf);
    }

    [Fact]
    public void ConnectPoolsChoosesByWeightAndGivesNullWithoutPools()
    {
        var connect = Connect(("Explosion", 1), ("Coin", 3));
        var picks = Enumerable.Range(0, 400).Select(i => connect.GetObject().name).ToList();
        // Weights 1 and 3 make Coin about 3/4 of 400 picks, near 300, and the range allows some
        // spread.
        Assert.InRange(picks.Count(n => n.StartsWith("Coin")), 260, 340);
        Assert.Equal(400 - picks.Count(n => n.StartsWith("Coin")), picks.Count(n => n.StartsWith("Explosion")));

        Assert.Null(Connect(("NoSuchPool", 5)).GetObject());
    }

    // The speed reaches a pooled kid that was put away and taken out again, and the distance counts its fractions.
    [Fact]
    public void SpeedRisesUntilTheNextStepWouldPassTheCap()
    {
        // Destroys the scene's changer so the configured one below is the only one.
        UnityEngine.Object.DestroyImmediate(GameSpeedChanger.Instance.gameObject);
        var changer = new GameObject("Speed").AddComponent<GameSpeedChanger>();
        Player.SetField(changer, "delayTime", 0.2f);
        Player.SetField(changer, "increasePercent", 50f);
        Player.SetField(changer, "maxTotalSpeedFactor", 2f);
        Commands.Run("click Play");
        var kid = ObjectPoolManager.Instance.Pool(TagsAndNamesHolder.GRANDMA).Get();
        Player.Frame();
        kid.SetActive(false);
        kid.SetActive(true);
        Player.Run(3f);
        // One step takes the factor from 1 to 1.5; the next would pass the cap of 2, so it stays.
        Assert.Equal(1.5f, changer.TotalFactor);
        Assert.Equal(1.5f, kid.GetComponent<Animator>().GetFloat("speed"));
        Player.Run(1f);
        Assert.Equal(4f, UnityEngine.Object.FindObjectOfType<Counters>().Meters);
    }

    [Fact]
    public void PassedRoadMovesToTheBackOfTheQueue()
    {
        var roads = UnityEngine.Object.FindObjectOfType<MultipleRoadsController>();
        Commands.Run("click Play");
        // Gives up after 600 frames so a stuck road cannot hang the test.
        for (int i = 0; i < 600 && roads.CurrentRoad == 0; i++) Player.Frame();
        Assert.Equal(1, roads.CurrentRoad);
        // The passed road now sits one road length past the fourth road.
        Assert.Equal(roads.Roads[3].position.z + roads.RoadLength, roads.Roads[0].position.z, 3);
        Assert.True(roads.Roads[0].gameObject.activeSelf);
    }
}
