/*
 * Raises the game speed factor in steps during a match and broadcasts each new value. On match
 * start it waits one second, sets the total to initialSpeedFactor, then multiplies it every
 * delayTime seconds. The end-of-match event stops this coroutine. Other components read
 * TotalFactor to catch up when they start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class GameSpeedChanger : MonoBehaviour
{
    public static GameSpeedChanger Instance;

    [SerializeField] private MultipleRoadsController roadsManager;
    [SerializeField] private Shooter obstacleShooter;
    [SerializeField] private float delayTime;
    [SerializeField] private float initialSpeedFactor = 1f;
    [SerializeField] private float increasePercent;
    [SerializeField] private float maxTotalSpeedFactor;

    private float multipler = 1;
    private float totalFactor = 1f;

    public float TotalFactor
    {
        get => totalFactor;
    }

    private Animation humanoidWalkingAnimation;

    private void Awake()
    {
        Instance = this;
        humanoidWalkingAnimation = GetComponent<Animation>();
        EventManager.SubscribeToEventMatchStarted(startIncreasingSpeed);
        EventManager.SubscribeToEventEndMatchLogicsFinished(stopCoroutines);
        
    }

    private void OnDestroy()
    {
        EventManager.UnsubscribeFromEventMatchStarted(startIncreasingSpeed);        
        EventManager.UnsubscribeFromEventEndMatchLogicsFinished(stopCoroutines);        
    }

    private void stopCoroutines()
    {
        StopAllCoroutines();
    }

    private void startIncreasingSpeed()
    {
        StartCoroutine(increaseSpeed());
    }

    private IEnumerator increaseSpeed()
    {
        calculateMultipler();
        
        yield return new WaitForSeconds(1);

        totalFactor = initialSpeedFactor;
        
        EventManager.RaiseEventUpdateSpeedFactor(multipler, totalFactor);
        
        while (GameController.Instance.IsGameStarted)
        {
            // Stops before a step would pass the cap. Initial 1, 10% and max 1.5 give 1.1, 1.21,
            // 1.331 and 1.4641, and 1.61 is never reached.
            if (totalFactor * multipler > maxTotalSpeedFactor)
                break;

            yield return new WaitForSeconds(delayTime);
            
            totalFactor *= multipler;

            EventManager.RaiseEventUpdateSpeedFactor(multipler, totalFactor);
        }
    }
    
    private void calculateMultipler()
    {
        // 10 percent gives 1.1. The division is done in float because increasePercent is a float.
        multipler = 1 + increasePercent / 100;
    }
}
