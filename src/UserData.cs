/*
 * Keeps the tutorial flag, currency, selected robot, six robot unlock flags and rating flag in
 * static fields mirrored to PlayerPrefs. The first instance to wake resets the fields to defaults,
 * writes them out if no currency key exists yet, then loads stored values back; later instances
 * destroy their own GameObject. The static setters write through to PlayerPrefs, and
 * AddCurrencyWithoutSaving leaves the Save to its caller.
 */
using UnityEngine; 

public class UserData : MonoBehaviour
{
    // Singleton
    public static UserData Instance;

    // User data
    [HideInInspector] public static bool PassedTutorial;
    [HideInInspector] public static int Currency;
    [HideInInspector] public static int CurrentRobot;
    [HideInInspector] public static bool[] RobotAvailableState;
    [HideInInspector] public static bool GameRatedByUser;

    private void Awake()
    {
        #region Singelton
        // A second UserData leaves before touching the statics, so the values the first one loaded
        // are not reset.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            Instance = this;
        }

        // Default values
        PassedTutorial = false; 
        Currency = 1000;
        CurrentRobot = 0;
        RobotAvailableState = new bool[6];
        RobotAvailableState[0] = true;
        for (int i = 1; i < RobotAvailableState.Length; i++)
        {
            RobotAvailableState[i] = false;
        }
        GameRatedByUser = false;
        #endregion

        // Checking user prefs
        if (!PlayerPrefs.HasKey("currency"))
        {
            SetDefaultPrefs();
        }
        // Load user prefs
        LoadPrefs();
    }

    private void SetDefaultPrefs()
    {
        // Set player prefs
        PlayerPrefs.SetInt("currency", Currency);
        PlayerPrefs.SetInt("passedtutorial", BoolToInt(PassedTutorial));
        PlayerPrefs.SetInt("currentrobot", CurrentRobot);
        PlayerPrefs.SetInt("gamerated", BoolToInt(GameRatedByUser));

        for (int i = 0; i < RobotAvailableState.Length; i++)
        {
            PlayerPrefs.SetInt("unlockedrobots" + i, BoolToInt(RobotAvailableState[i]));
        }

        // Save user prefs
        PlayerPrefs.Save();
        Debug.Log("Creating new player prefs");
    }

    private void LoadPrefs()
    {
        Debug.Log("Loading existing player prefs");

        // Load player prefs
        Currency = PlayerPrefs.GetInt("currency", Currency);
        PassedTutorial = IntToBool(PlayerPrefs.GetInt("passedtutorial", BoolToInt(PassedTutorial)));

        // Load robot states - robot 0 is unlocked as default
        for (int i = 1; i < RobotAvailableState.Length; i++)
        {
            RobotAvailableState[i] = IntToBool(PlayerPrefs.GetInt("unlockedrobots" + i, 0));
        }

        // Load current robot
        CurrentRobot = PlayerPrefs.GetInt("currentrobot", 0);

        // Load game rating
        GameRatedByUser = IntToBool(PlayerPrefs.GetInt("gamerated", BoolToInt(GameRatedByUser)));
    }

    // Save tutorial checkbox status
    public static void SetPassedTutorial(bool mode)
    {
        PassedTutorial = mode;
        Debug.Log("Tutorial is now passed: " + PassedTutorial);

        PlayerPrefs.SetInt("passedtutorial", BoolToInt(PassedTutorial));
        PlayerPrefs.Save();
    }

    // Save game rating status
    public static void SetGameRated(bool isRated)
    {
        GameRatedByUser = isRated;
        PlayerPrefs.SetInt("gamerated", BoolToInt(GameRatedByUser));
        PlayerPrefs.Save();
    }

    // Function for buying robot
    public static void BuyRobot(int currentRobot, int price)
    {
        // Set robot as unlocked
        RobotAvailableState[currentRobot] = true;
        // The unlock flag and reduced currency are flushed by the single Save below; currentRobot
        // must be 0 to 5 to index the six-entry array.
        PlayerPrefs.SetInt("unlockedrobots" + currentRobot, BoolToInt(RobotAvailableState[currentRobot]));

        // Reduce price from currency
        AddCurrencyWithoutSaving(-price);

        // PlayerPref save
        PlayerPrefs.Save();
    }

    public static void SetCurrentRobot(int currentRobot)
    {
        // A locked robot only logs and writes nothing, so this call never selects a locked robot.
        if (RobotAvailableState[currentRobot] == true)
        {
            // If robot is available, set robot as current and save
            CurrentRobot = currentRobot;
            PlayerPrefs.SetInt("currentrobot", CurrentRobot);
            PlayerPrefs.Save();
        }
        else
        {
            Debug.Log("Robot not available");
        }
    }

    // Add to currency and save
    public static void AddAndSaveCurrency(int amount)
    {
        AddCurrencyWithoutSaving(amount);
        PlayerPrefs.Save();
    }

    // Add to currency
    public static void AddCurrencyWithoutSaving(int amount)
    {
        // Negative amounts subtract, as BuyRobot does with its price; the total is staged in
        // PlayerPrefs and the event fires before any Save.
        Currency += amount;
        PlayerPrefs.SetInt("currency", Currency);
        EventManager.RaiseEventCurrencyAdded();
    }

    // Int to boolean
    public static bool IntToBool(int trueOrFalse)
    {
        if (trueOrFalse == 0)
        {
            return false;
        }

        return true;
    }

    // Boolean to int
    public static int BoolToInt(bool trueOrFalse)
    {
        if (trueOrFalse)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    // Clear all pref settings
    public void DeletePlayerPrefs()
    {
        // Clears every PlayerPrefs key, not only those this class writes, and leaves the static
        // fields unchanged until they are loaded again.
        PlayerPrefs.DeleteAll();
    }
}
