/*
 * Tracks the run's distance, points, kids in the line and collected coins, and writes them to
 * TextMeshPro labels. Kids follows add and remove events from GameController's line controller,
 * and MaxKids keeps its peak and drives the menu statistic animation. One coroutine adds distance
 * and raises a points target each second while kids remain. A second one counts the displayed
 * points up to that target one at a time. The speed-factor event scales distance gain, and coin
 * events add to CollectedCoins.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

public class Counters : MonoBehaviour
{
    [SerializeField] private MenuManager menuManager;
    
    /// <summary>
    /// The getter truncates to whole metres while the field keeps the fractions.
    /// </summary>
    public float Meters
    {
        get
        {
            return (int) meters;
        }
        set
        {
            meters = value;
            if (metersText != null)
                metersText.text = "" + (int) meters + " m";
        }
    }

    public int Points
    {
        get
        {
            return points;
        }
        set
        {
            points = value;
            if (pointsText != null)
                pointsText.text = "" + points;
        }
    }

    public int Kids
    {
        get
        {
            return kids;
        }
        set
        {
            kids = value;
            // MaxKids changes only when this exceeds the previous peak, so removals never lower
            // it.
            if (kids > MaxKids)
            {
                MaxKids = kids;
            }
        }
    }

    public int MaxKids
    {
        get
        {
            return maxKids;
        }
        set
        {
            maxKids = value;
            if (kidsText != null)
            {
                // While the label has no characters yet, the value is written directly before the
                // menu animates the update.
                if (kidsText.textInfo.characterCount == 0)
                {
                    kidsText.text = maxKids.ToString();
                }

                menuManager.ShowSecondGameStatistic(0.5f);
                menuManager.UpdateStatisticAndHide(maxKids, kidsText, scaleTo, scaleDuration);
            }
        }
    }

    public int CollectedCoins { get; set; }

    public TextMeshProUGUI metersText;
    public TextMeshProUGUI pointsText;
    public TextMeshProUGUI kidsText;

    private int points;
    private int maxKids;
    private float meters;
    private Transform metersTransform;
    private Vector3 metersScaleTo;
    private int kids = -1;
    private int metersAddValue = 1;
    private int pointsAddValue = 10;
    private float counterFrequency = 1;
    private float multipler = 1;
    private float scaleDuration = 0.25f;
    private float scaleTo = 1.2f;

    private void Awake()
    {
        CollectedCoins = 0;
        // GameController.Instance and its peopleLineController must already exist when this Awake
        // runs.
        GameController.Instance.peopleLineController.objectAdded += () => { Kids++; };
        GameController.Instance.peopleLineController.objectRemoved += () => { Kids--; };
        // 1 / 10 = 0.1 seconds, the base delay between single-point steps.
        smoothAddPointsFrequency = counterFrequency / pointsAddValue;
        metersTransform = metersText.GetComponent<Transform>();
        EventManager.SubscribeToEventUpdateSpeedFactor(updateSpeedFactor);
        EventManager.SubscribeToCoinCollected(onCoinCollected);
    }

    void Start()
    {
        StartCoroutine(CoroutineCountMetersAndPoints());
        StartCoroutine(CoroutineAddPointsSmooth());
    }

    private void OnDestroy()
    {
        EventManager.UnsubscribeFromEventUpdateSpeedFactor(updateSpeedFactor);        
        EventManager.UnsubscribeFromCoinCollected(onCoinCollected);        
    }

    private void OnEnable()
    {
        EventManager.SubscribeToEventEndMatchLogicsFinished(OnEndMatch);
    }

    private void OnDisable()
    {
        EventManager.UnsubscribeFromEventEndMatchLogicsFinished(OnEndMatch);        
    }

    private void OnEndMatch()
    {
        metersText.enabled = false;
    }

    /// <summary>
    /// Distance grows only while the line has kids. Each second it adds metersAddValue times the
    /// speed factor, so a factor of 1.5 adds 1.5 m, and pointsAddValue per kid to the points target.
    /// </summary>
    private IEnumerator CoroutineCountMetersAndPoints()
    {
        var wait = new WaitForSeconds(counterFrequency);
        while (true)
        {
            if (Kids > 0)
            {
                // This adds to the float field rather than to Meters, whose getter truncates. At
                // factor 1.5 the value goes 1.5, 3, 4.5 and the label shows 1 m, 3 m, 4 m.
                Meters = meters + metersAddValue * multipler;
                targetPoints += pointsAddValue * Kids;
                // Pulses the label to 1.2 scale for 0.25 s, then back to 1 after that delay.
                metersTransform.DOScale(scaleTo, scaleDuration);
                metersTransform.DOScale(1, scaleDuration).SetDelay(scaleDuration);
            }

            yield return wait;
        }
    }

    private float smoothAddPointsFrequency;
    private int targetPoints;

    private IEnumerator CoroutineAddPointsSmooth()
    {
        while (true)
        {
            if (Points < targetPoints)
            {
                Points++;
            }

            int counterDivider = Kids;
            if (counterDivider == 0)
            {
                counterDivider = 10;
            }

            // The step delay is 0.1 / Kids, so 4 kids give 0.025 s per point. That is at most
            // about 40 points a second, matching the 10 × 4 added to the target each second. With
            // no kids the divisor 10 gives 0.01 s.
            yield return new WaitForSeconds(smoothAddPointsFrequency / counterDivider);
        }
    }

    private void updateSpeedFactor(float speedFactor, float totalFactor)
    {
        multipler = totalFactor;
    }

    private void onCoinCollected(int currency, Vector3 coinWorldPos)
    {
        CollectedCoins += currency;
        ScreenCoin.Instance.OnCoinCollected(currency, coinWorldPos);
    }
    
}
