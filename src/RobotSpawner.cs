using UnityEngine;

/// <summary>
/// Script to spawn the current chosen robot by the user in the preview mode and the game
/// </summary>
public class RobotSpawner : MonoBehaviour {

    [SerializeField] private Transform mainRobotParent;

    public static RobotSpawner Instance;
    public GameObject[] RobotList;    //Array that holds all the robots that are in the game
    [HideInInspector] public int CurrentRobotIndex;    //The index of the current chosen robot
    private string chosenRobotKey = "ChosenRobot";

    private void Awake()
    {
        // Set with no duplicate check, so the last spawner to wake is the one callers reach.
        Instance = this;
    }

    // Use this for initialization
    private void Start ()
    {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public GameObject GetInstantiatedRobot()
    {
        // Reread on every call. UserData.CurrentRobot must be a valid index into RobotList.
        CurrentRobotIndex = UserData.CurrentRobot;

        GameObject instantiatedRobot;
        if (mainRobotParent != null)
        {
            // With a parent, the prefab's own position becomes local to mainRobotParent.
            instantiatedRobot = Instantiate(RobotList[CurrentRobotIndex], mainRobotParent);
        }
        else
        {
            instantiatedRobot = Instantiate(RobotList[CurrentRobotIndex]);
        }
        return instantiatedRobot;
    }
}
