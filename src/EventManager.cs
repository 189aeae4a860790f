/*
 * Static publish-subscribe hub: each game event is a private static delegate reached only through
 * a Raise method, which invokes it, and Subscribe and Unsubscribe methods, which add or remove a
 * handler. Raising with no subscribers does nothing. Handlers run synchronously in subscription
 * order, and an exception in one skips the rest and reaches the raiser. Being static,
 * subscriptions outlive scene loads until removed, so a destroyed object left subscribed is still
 * called.
 */
using System;
using UnityEngine;

public static class EventManager
{
    /* Actions for Events.
     * Use RaiseXXX, SubscribeToXXX and UnsubscribeFromXXX functions to access the events. */
    static Action EventMatchStarted;
    /// <summary>
    /// Each event keeps its own field, so subscribing to one never affects another.
    /// </summary>
    static Action EventMatchRestarted;
    static Action EventMatchWon;
    static Action EventMatchLost;
    static Action EventMatchPaused;
    static Action EventMatchResumed;
    static Action EventEndMatchLogicsFinished;
    /// <summary>
    /// Payload events; the Raise method's arguments go to every handler in the same order.
    /// </summary>
    static Action<int> EventWeaponIDAssigned;
    static Action<float, float> EventUpdateSpeedFactor;
    static Action<Direction> EventGestureDetected; 

    static Action EventCurrencyAdded;
    static Action<int, Vector3> EventCoinCollected;
    static Action<int> EventGameOver;
    static Action<int, string> EventCurrencyBought;


    /// <summary>
    /// The null check lets raising succeed with zero subscribers. The invocation list is fixed when
    /// the call starts, so a handler that unsubscribes during a raise still finishes this raise,
    /// and one added during it first runs on the next.
    /// </summary>
    public static void RaiseEventMatchStarted()
    {
        if (EventMatchStarted != null)
        {
            EventMatchStarted();
        }
    }

    /// <summary>
    /// Adding the same handler twice makes it run twice per raise; handlers only see raises after
    /// they subscribe.
    /// </summary>
    public static void SubscribeToEventMatchStarted(Action handlerMethod)
    {
        EventMatchStarted += handlerMethod;
    }

    /// <summary>
    /// Removes the most recently added copy of the handler; removing one never added leaves the
    /// list unchanged, and removing the last one sets the field back to null.
    /// </summary>
    public static void UnsubscribeFromEventMatchStarted(Action handlerMethod)
    {
        EventMatchStarted -= handlerMethod;
    }

    public static void RaiseEventMatchRestarted()
     {
        if (EventMatchRestarted != null)
        {
            EventMatchRestarted();
        }
    }

    public static void SubscribeToEventMatchRestarted(Action handlerMethod)
    {
        EventMatchRestarted += handlerMethod;
    }

    public static void UnsubscribeFromEventMatchRestarted(Action handlerMethod)
    {
        EventMatchRestarted -= handlerMethod;
    }

    public static void RaiseEventMatchWon()
    {
        if (EventMatchWon != null)
        {
            EventMatchWon();
        }
    }

    public static void SubscribeToEventMatchWon(Action handlerMethod)
    {
        EventMatchWon += handlerMethod;
    }

    public static void UnsubscribeFromEventMatchWon(Action handlerMethod)
    {
        EventMatchWon -= handlerMethod;
    }

    public static void RaiseEventMatchLost()
    {
        if (EventMatchLost != null)
        {
            EventMatchLost();
        }
    }

    public static void SubscribeToEventMatchLost(Action handlerMethod)
    {
        EventMatchLost += handlerMethod;
    }

    public static void UnsubscribeFromEventMatchLost(Action handlerMethod)
    {
        EventMatchLost -= handlerMethod;
    }

    /// <summary>
    /// Pause and resume are independent events; nothing here tracks whether a match is paused, so
    /// raising either twice notifies twice.
    /// </summary>
    public static void RaiseEventMatchPaused()
    {
        if (EventMatchPaused != null)
        {
            EventMatchPaused();
        }
    }

    public static void SubscribeToEventMatchPaused(Action handlerMethod)
    {
        EventMatchPaused += handlerMethod;
    }

    public static void UnsubscribeFromEventMatchPaused(Action handlerMethod)
    {
        EventMatchPaused -= handlerMethod;
    }

    public static void RaiseEventMatchResumed()
    {
        if (EventMatchResumed != null)
        {
            EventMatchResumed();
        }
    }

    public static void SubscribeToEventMatchResumed(Action handlerMethod)
    {
        EventMatchResumed += handlerMethod;
    }

    public static void UnsubscribeFromEventMatchResumed(Action handlerMethod)
    {
        EventMatchResumed -= handlerMethod;
    }

    /// <summary>
    /// Raised separately from EventMatchWon and EventMatchLost; nothing here links them or enforces
    /// an order.
    /// </summary>
    public static void RaiseEventEndMatchLogicsFinished()
    {
        if (EventEndMatchLogicsFinished != null)
        {
            EventEndMatchLogicsFinished();
        }
    }

    public static void SubscribeToEventEndMatchLogicsFinished(Action handlerMethod)
    {
        EventEndMatchLogicsFinished += handlerMethod;
    }

    public static void UnsubscribeFromEventEndMatchLogicsFinished(Action handlerMethod)
    {
        EventEndMatchLogicsFinished -= handlerMethod;
    }

    public static void RaiseEventWeaponIDAssigned(int weaponID)
    {
        if (EventWeaponIDAssigned != null)
        {
            EventWeaponIDAssigned(weaponID);
        }
    }

    public static void SubscribeToEventWeaponIDAssigned(Action<int> handlerMethod)
    {
        EventWeaponIDAssigned += handlerMethod;
    }

    public static void UnsubscribeFromEventWeaponIDAssigned(Action<int> handlerMethod)
    {
        EventWeaponIDAssigned -= handlerMethod;
    }

    /// <summary>
    /// speedFactor and totalFactor reach handlers in that order, unchanged.
    /// </summary>
    public static void RaiseEventUpdateSpeedFactor(float speedFactor, float totalFactor)
    {
        if (EventUpdateSpeedFactor != null)
        {
            EventUpdateSpeedFactor(speedFactor, totalFactor);
        }
    }

	public static void SubscribeToEventUpdateSpeedFactor(Action<float, float> handlerMethod)
	{
		EventUpdateSpeedFactor += handlerMethod;
	}

	public static void UnsubscribeFromEventUpdateSpeedFactor(Action<float, float> handlerMethod)
    {
        EventUpdateSpeedFactor -= handlerMethod;
    }
    public static void RaiseEventGestureDetected(Direction direction)
    {
        if (EventGestureDetected != null)
        {
            EventGestureDetected(direction);
        }
    }

    public static void SubscribeToEventGestureDetected(Action<Direction> handlerMethod)
    {
        EventGestureDetected += handlerMethod;
    }

    public static void UnsubscribeFromEventGestureDetected(Action<Direction> handlerMethod)
    {
        EventGestureDetected -= handlerMethod;
    }



    public static void RaiseEventCurrencyAdded()
    {
        if (EventCurrencyAdded != null)
        {
            EventCurrencyAdded();
        }
    }

    public static void SubscribeToEventCurrencyAdded(Action handlerMethod)
    {
        EventCurrencyAdded += handlerMethod;
    }

    public static void UnsubscribeFromEventCurrencyAdded(Action handlerMethod)
    {
        EventCurrencyAdded -= handlerMethod;
    }

    /// <summary>
    /// Handlers register through SubscribeToCoinCollected and UnsubscribeFromCoinCollected, whose
    /// names drop the Event prefix used elsewhere.
    /// </summary>
    public static void RaiseEventCoinCollected(int currency, Vector3 coinWorldPosition)
    {
        if (EventCoinCollected != null)
        {
            EventCoinCollected(currency, coinWorldPosition);
        }
    }

    public static void SubscribeToCoinCollected(Action<int, Vector3> handlerMethod)
    {
        EventCoinCollected += handlerMethod;
    }

    public static void UnsubscribeFromCoinCollected(Action<int, Vector3> handlerMethod)
    {
        EventCoinCollected -= handlerMethod;
    }


    /// <summary>
    /// The score is handed to handlers as given; nothing is stored here.
    /// </summary>
    public static void RaiseEventGameOver(int score)
    {
        if (EventGameOver != null)
        {
            EventGameOver(score);
        }
    }

    public static void SubscribeToEventGameOver(Action<int> handlerMethod)
    {
        EventGameOver += handlerMethod;
    }

    public static void UnsubscribeFromEventGameOver(Action<int> handlerMethod)
    {
        EventGameOver -= handlerMethod;
    }

    /// <summary>
    /// The price travels as a string, unparsed.
    /// </summary>
    public static void RaiseEventCurrencyBought(int currencyAmount, string price)
    {
        if (EventCurrencyBought != null)
        {
            EventCurrencyBought(currencyAmount, price);
        }
    }
    /// <summary>
    /// Named without the Event prefix, like the coin methods.
    /// </summary>
    public static void SubscribeToCurrencyBought(Action<int, string> handlerMethod)
    {
        EventCurrencyBought += handlerMethod;
    }

    public static void UnsubscribeFromCurrencyBought(Action<int, string> handlerMethod)
    {
        EventCurrencyBought -= handlerMethod;
    }

}
