/*
 * Scrolls a ring of road segments every physics step while the game runs unpaused, scaled by the
 * total factor from the speed event. Once the current segment passes behind the origin, it is
 * moved one road length past the last segment in the ring and the next segment becomes current,
 * which gives an endless road. Only the current segment and the three after it in the ring stay
 * active. Start sets roadsCount before the other calls, because they index modulo it.
 */
using UnityEngine;

public class MultipleRoadsController : MonoBehaviour {
    public Transform[] Roads;
    public Vector3 Movement;
    private int currentRoad = 0;
    public int CurrentRoad { get { return currentRoad; } }
    private int lastRoadInQueue;
    public int LastRoad { get { return lastRoadInQueue; } }
    private int roadsCount;
    public float RoadLength = 45f;
    private int roadsToDrawCount = 4;
    private float multipler = 1f;
    void Start() {
        roadsCount = Roads.Length;
        SetActiveRoads();
        calculateLastRoad();
        EventManager.SubscribeToEventUpdateSpeedFactor(updateSpeedFactor);
    }

    void OnDestroy(){
        EventManager.UnsubscribeFromEventUpdateSpeedFactor(updateSpeedFactor);
    }
    void FixedUpdate () {
        if (GameController.Instance.IsGameStarted && !GameController.Instance.IsPaused)
        {
            MoveRoads();
            if (HasPlayerPassedRoad())
            {
                MoveCurrentRoadToEndOfQueue();
                // Advances with wrap-around. With 4 roads, 3 becomes 0.
                currentRoad = ++currentRoad % roadsCount;
                SetActiveRoads();
            }
        }
    }
    private void MoveRoads() {
        foreach (Transform road in Roads)
        {
            road.localPosition += Movement*multipler;
        }
    }
    private bool HasPlayerPassedRoad() {
        // With the default length of 45, this is true once the segment's world z drops below
        // -31.5.
        return (Roads[currentRoad].position.z < -RoadLength * 0.7f);
    }
    private void MoveCurrentRoadToEndOfQueue() {
        // currentRoad has not advanced yet, so the last road in the ring is the one just before
        // it.
        calculateLastRoad();
        // Uses the last road's world position as the new local position, placing the passed
        // segment right after it.
        Roads[currentRoad].localPosition = Roads[lastRoadInQueue].position + (Vector3.forward * RoadLength);

    }
    private void SetActiveRoads() {
        var currentOrLaterRoad = 0;
        for (int i = 0; i < roadsCount; i++)
        {
            currentOrLaterRoad = (currentRoad + i)%roadsCount;
            if (i < roadsToDrawCount)
            {
                Roads[currentOrLaterRoad].gameObject.SetActive(true);
            }
            else
            {
                Roads[currentOrLaterRoad].gameObject.SetActive(false);
            }
        }
    }
    private void updateSpeedFactor(float speedFactor, float totalFactor) {
        // Only the total factor is kept; speedFactor is ignored.
        multipler = totalFactor;
    }

    void calculateLastRoad() {
        // In C#, % keeps the sign, so with 4 roads and current 0, (−1)%4 is −1 and the result
        // falls back to 3. With current 2 it is 1.
        lastRoadInQueue = (currentRoad - 1)%roadsCount >= 0 ? (currentRoad - 1)%roadsCount : roadsCount-1;
        Debug.Log("last road = " + lastRoadInQueue);
    }
}
