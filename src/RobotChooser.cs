/*
 * Drives the robot selection screen, showing one robot from RobotList at a time and starting from
 * the user's saved choice. A switch waits out the current robot's dissolve fade, hides that robot
 * and steps the index with wrap-around. It then updates the buy, use and shop buttons, types the
 * name and schedules a weapon demonstration before showing the new robot. Ownership, prices and
 * currency come from UserData. Deactivate hides the chooser after a delay, which an InitChooser
 * call during that delay cancels.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RobotChooser : MonoBehaviour
{
    [SerializeField] private float weaponDemonstrationDelay;
    [SerializeField] private string[] robotNames;
    [SerializeField] private BorderTextTyper textTyper;
    [SerializeField] private int[] robotPrices;
    [SerializeField] private Button useThisButton;
    [SerializeField] private Button buyButton;
    [SerializeField] private Button goToShopButton;

    public GameObject[] RobotList;
    private AnimateDissolve animateDissolve;
    private int currentRobotIndex;
    private int robotCount;
    private IEnumerator demonstrateWeaponCoroutine;
    private bool active;
    private IEnumerator disablingCoroutine;
    private bool isDeactivateCoroutineRunning;
    
    private void Start()
    {
        currentRobotIndex = UserData.CurrentRobot;
        robotCount = RobotList.Length;
        buyButton.gameObject.SetActive(false);
        useThisButton.gameObject.SetActive(false);
        if (goToShopButton != null)
        {
            goToShopButton.gameObject.SetActive(false);
        }
    }

    public void InitChooser()
    {
        // A pending Deactivate is cancelled instead of re-initialising, so the robot already on
        // screen stays.
        if (isDeactivateCoroutineRunning)
        {
            StopCoroutine(disablingCoroutine);
        }
        else
        {
            active = true;
            // Only this first robot's dissolve gets the 0.7 s fade; later robots keep their own
            // FadeTime.
            animateDissolve = RobotList[currentRobotIndex].GetComponentInChildren<AnimateDissolve>(true);
            animateDissolve.FadeTime = 0.7f;
            SetButtons();
            // The initial pass re-shows the current robot without stepping the index. SetButtons
            // already ran here, so the coroutine skips it.
            StartCoroutine(CoroutineChangeRobot(next: true, initial: true));
        }
    }

    public void Deactivate()
    {
        disablingCoroutine = selfDeactivateWithDelay();
        StartCoroutine(disablingCoroutine);
    }

    public void ChooseRobot()
    {
        UserData.SetCurrentRobot(currentRobotIndex);
    }
    
    public void BuyRobot()
    {
        UserData.BuyRobot(currentRobotIndex, robotPrices[currentRobotIndex]);
        SetButtons();
    }

    public void NextRobot()
    {
        animateDissolve.FadeOut = true;
        animateDissolve.FadeIn = false;
        StartCoroutine(CoroutineChangeRobot(next: true));
        // Cancels a pending demonstration for the robot being left; the new robot gets its own in
        // CoroutineChangeRobot.
        StopCoroutine(demonstrateWeaponCoroutine);
    }

    public void PreviousRobot()
    {
        animateDissolve.FadeOut = true;
        animateDissolve.FadeIn = false;
        StartCoroutine(CoroutineChangeRobot(next: false));
        StopCoroutine(demonstrateWeaponCoroutine);
    }

    private IEnumerator DemonstrateWeapon(int robot)
    {
        yield return new WaitForSeconds(weaponDemonstrationDelay);
        // Reads whichever robot is current when the delay ends and demonstrates the first weapon
        // in GameController whose ID matches. A robot without a RobotWeapon shows nothing.
        RobotWeapon weapon = RobotList[currentRobotIndex].GetComponent<RobotWeapon>();
        if (weapon != null)
        {
            foreach (IWeapon w in GameController.Instance.Weapons)
            {
                if (w.GetID() == weapon.WeaponID)
                {
                    w.Demonstrate();
                    break;
                }
            }
        }
    }

    private IEnumerator CoroutineChangeRobot(bool next, bool initial = false)
    {
        Debug.Log(animateDissolve.FadeTime);
        // Waiting the fade time lets the dissolve-out finish before the robot is hidden.
        yield return new WaitForSeconds(animateDissolve.FadeTime);
        RobotList[currentRobotIndex].SetActive(false);
        if (!initial)
        {
            if (next)
            {
                // Wraps around both ways: with 4 robots, next from index 3 gives 0, and previous
                // from 0 gives 3.
                currentRobotIndex = (currentRobotIndex + 1) % robotCount;
            }
            else
            {
                if (currentRobotIndex == 0)
                {
                    currentRobotIndex = robotCount - 1;
                }
                else
                {
                    currentRobotIndex--;
                }
            }
        }
        animateDissolve = RobotList[currentRobotIndex].GetComponentInChildren<AnimateDissolve>(true);
        if (!initial)
        {
            SetButtons();
        }
        // Names are optional per index; a robot beyond the names array gets no typed text.
        if (robotNames.Length - 1 >= currentRobotIndex)
        {
            textTyper.TypeText(robotNames[currentRobotIndex]);
        }
        demonstrateWeaponCoroutine = DemonstrateWeapon(currentRobotIndex);
        StartCoroutine(demonstrateWeaponCoroutine);
        // Activation waits to the end of the frame, after the old robot was hidden.
        yield return new WaitForEndOfFrame();
        RobotList[currentRobotIndex].SetActive(true);
    }

    private void SetButtons()
    {
        buyButton.gameObject.SetActive(false);
        useThisButton.gameObject.SetActive(false);
        if (goToShopButton != null)
        {
            goToShopButton.gameObject.SetActive(false);
        }

        // An index past RobotAvailableState counts as not owned.
        if (currentRobotIndex < UserData.RobotAvailableState.Length && UserData.RobotAvailableState[currentRobotIndex])
        {
            if (!useThisButton.interactable)
            {
                useThisButton.interactable = true;
            }
            useThisButton.gameObject.SetActive(true);
        }
        else
        {
            // The price is written with a one-second numeral scramble, so robotPrices needs an
            // entry for every robot index.
            buyButton.GetComponentInChildren<TextMeshProUGUI>(true).DOText(robotPrices[currentRobotIndex].ToString(), 1, true, ScrambleMode.Numerals);
            buyButton.gameObject.SetActive(true);
            // Buy is enabled and shines when currency covers the price. With price 500 and
            // currency 300 it is disabled, and the shop button shows instead.
            if (UserData.Currency >= robotPrices[currentRobotIndex])
            {
                buyButton.GetComponent<Coffee.UIExtensions.UIShiny>().enabled = true;
                buyButton.interactable = true;
            }
            else
            {
                buyButton.GetComponent<Coffee.UIExtensions.UIShiny>().enabled = false;
                buyButton.interactable = false;
                if (goToShopButton != null)
                {
                    goToShopButton.gameObject.SetActive(true);
                }
            }
        }

    }
    
    private IEnumerator selfDeactivateWithDelay()
    {
        isDeactivateCoroutineRunning = true;
        // After the delay, both the current robot and the chooser object are hidden.
        yield return new WaitForSeconds(1.2f);
        active = false;
        isDeactivateCoroutineRunning = false;
        RobotList[currentRobotIndex].SetActive(false);
        gameObject.SetActive(false);
    }
}
