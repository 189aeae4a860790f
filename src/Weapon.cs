/*
 * Base class for all weapons, plus the numeric IDs they use. Attacks are gated on match events,
 * pause state and a reload cycle. Attack casts a sphere from the camera through the touch point
 * and fires at the nearest obstacle not behind the people line's top object; if there is none and
 * air shots are allowed, it fires into the air. Unload and reload coroutines then run before the
 * next attack. Subclasses override the Shot overloads, UnloadWeaponDone and DemonstrateWeapon, and
 * set ID in Awake after calling base.Awake; the reload slider and attack source are looked up
 * lazily.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// All IDs are nonzero, because Start treats 0 as unset.
/// </summary>
public static class WeaponID
{
    public static int LIGHTENINNG = 1;
    public static int ROCKET = 2;
    public static int FORCE_FIELD = 3;
    public static int SHIELD = 4;
    public static int MULTIROCKET = 5;
    public static int LASER = 6;
}

public abstract class Weapon : MonoBehaviour, IWeapon
{
    [SerializeField]
    [ReadOnly]
    protected int ID;
    [SerializeField]
    private bool allowActivateWithoutLockedTarget;
    [Tooltip("How long it takes to fire next bullet in seconds")]
    public float ReloadInterval;
    [Tooltip("How long it takes to unload weapon when shooting (eg. how long a slider on robot will go down). Set to zero if there is no unload time.")]
    public float UnloadInterval;
    [Tooltip("Source of attack. Leave empty if it has to be head of the robot")]
    public GameObject attackSource;
    /// <summary>
    /// Attack does nothing while this is false; it is cleared by each shot and set again after
    /// reload or by the match-start delay.
    /// </summary>
    protected bool attackAvailable;
    protected IRechargable rechargable;

    protected int sphereCast_layerMask;
    protected float sphereCast_radius = 2f;
    protected float sphereCast_maxDistance = 500f;
    private float minObstacleDistance = 10;

    protected virtual void Awake()
    {
        sphereCast_layerMask = LayerMask.GetMask(TagsAndNamesHolder.OBSTACLE_LAYER);
        // Reset to 0 here so that Start can flag a subclass that never assigns its own ID;
        // subclasses set it after base.Awake returns.
        ID = 0;
        // Match start enables attacks and end-match logic disables them, each after a one second
        // delay in triggerAttack.
        EventManager.SubscribeToEventMatchStarted(activateAttackWithDelay);
        EventManager.SubscribeToEventEndMatchLogicsFinished(deactivateAttack);
    }

    private void OnDestroy()
    {
        EventManager.UnsubscribeFromEventMatchStarted(activateAttackWithDelay);
        EventManager.UnsubscribeFromEventEndMatchLogicsFinished(deactivateAttack);
    }

    protected virtual void Start()
    {
        if (ID == 0)
        {
            Debug.LogError("Weapon ID can't be zero!");
        }
        getAttackSource();
        getRechargable();
    }

    /// <summary>
    /// Shot at object
    /// </summary>
    /// <param name="source">Source of attack</param>
    /// <param name="destination">Target of attack</param>
    protected virtual void Shot(GameObject source, GameObject destination)
    {
        Debug.Log("Shot locked target!");
    }

    /// <summary>
    /// Shot in the air
    /// </summary>
    /// <param name="source">Source of attack</param>
    protected virtual void Shot(GameObject source, Vector2 touchPosition)
    {
        Debug.Log("Shot not locked target!");
    }

    /// <summary>
    /// Default method that informs weapon is ready
    /// </summary>
    protected virtual void UnloadWeaponDone()
    {

    }

    /// <summary>
    /// Default method that opens weapon animation
    /// </summary>
    protected virtual void DemonstrateWeapon()
    {

    }

    public void Demonstrate()
    {
        DemonstrateWeapon();
    }

    public int GetID()
    {
        return ID;
    }

    public void Attack(Vector2 touchPosition)
    {
        if (!attackAvailable)
        {
            return;
        }

        if (GameController.Instance.IsPaused)
        {
            return;
        }

        // Finds and caches the robot head if no source is set; with no people line object the
        // touch is dropped.
        if (getAttackSource() == null)
        {
            return;
        }

        GameObject nearest = checkIsAnyGameObjectInTheLineOfFire(touchPosition);
        if (nearest != null)
        {
            shotLockedTarget(attackSource, nearest);
        }
        else
        {
            shotInTheAir(attackSource, touchPosition);
        }
    }

    /// <summary>
    /// Caches the slider once it is found; a null result is looked up again on the next call.
    /// </summary>
    private IRechargable getRechargable()
    {
        if (rechargable == null)
        {
            rechargable = findRechargable();
        }
        return rechargable;
    }

    private IRechargable findRechargable()
    {
        GameObject topPeopleLineObject = GameController.Instance.peopleLineController.GetMoreImportantObject();
        if (topPeopleLineObject == null)
        {
            Debug.LogWarning("Can't find reload slider");
            return null;
        }
        GameObject slider = TagsAndNamesHolder.FindChildByTag(TagsAndNamesHolder.RELOAD_SLIDER, topPeopleLineObject.transform).gameObject;
        if (slider)
        {
            return slider.GetComponent<IRechargable>();
        }
        else
        {
            return null;
        }
    }

    private GameObject getAttackSource()

    {
        // An attack source assigned in the inspector is kept; otherwise the robot head is found
        // and cached.
        if (attackSource == null)
        {
            attackSource = getRobotHead();
        }
        return attackSource;
    }

    private GameObject getRobotHead()
    {
        GameObject topPeopleLineObject = GameController.Instance.peopleLineController.GetMoreImportantObject();
        if (topPeopleLineObject == null)
        {
            Debug.LogWarning("Can't find source for attack");
            return null;
        }
        return TagsAndNamesHolder.FindChildByTag(TagsAndNamesHolder.HEAD, topPeopleLineObject.transform).gameObject;
    }

    /// <summary>
    /// Checks is there any gameobject with collider on the way
    /// </summary>
    /// <param name="touchPosition">Screen position of touch</param>
    /// <returns>Returns nearest game object or null if there aren't any objects on the way</returns>
    private GameObject checkIsAnyGameObjectInTheLineOfFire(Vector2 touchPosition)
    {
        // The ray starts at the main camera and passes through the touch point; obstacle-layer
        // colliders within 2 units of it, and up to 500 units away, are hits.
        Ray myRay = Camera.main.ScreenPointToRay(touchPosition);
        Vector3 sourcePosition = GameController.Instance.peopleLineController.GetMoreImportantObject().transform.position;

        RaycastHit[] hits = Physics.SphereCastAll(myRay, sphereCast_radius, sphereCast_maxDistance, sphereCast_layerMask);
        // The hits come in no set order, so they are sorted nearest first.
        System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
        foreach (var hit in hits)
        {
            // Returns the nearest hit that is not behind the source on z.
            if (hit.transform.position.z >= sourcePosition.z)
            {
                return hit.collider.gameObject;
            }

        }
        return null;
    }

    private void shotLockedTarget(GameObject source, GameObject destination)
    {
        // Cleared before Shot, so a second touch during the shot or its coroutines is rejected.
        attackAvailable = false;
        Shot(source, destination);
        StartCoroutine(unloadWeapon());
    }

    private void shotInTheAir(GameObject source, Vector2 touchPosition)
    {
        if (!allowActivateWithoutLockedTarget)
        {
            return;
        }
        attackAvailable = false;
        Shot(source, touchPosition);
        StartCoroutine(unloadWeapon());
    }

    private IEnumerator unloadWeapon()
    {
        // The wait is the same with or without a slider; a found slider is also told to discharge
        // over the same interval.
        if (getRechargable() != null)
        {
            rechargable.Discharge(UnloadInterval);
            yield return new WaitForSeconds(UnloadInterval);
        }
        else
        {
            yield return new WaitForSeconds(UnloadInterval);
        }
        // Cycle timing: with UnloadInterval 1 and ReloadInterval 3, UnloadWeaponDone runs 1 s
        // after the shot and the weapon can fire again at 4 s.
        UnloadWeaponDone();
        StartCoroutine(coroutineReload());
    }

    private IEnumerator coroutineReload()
    {
        if (getRechargable() != null)
        {
            rechargable.Recharge(ReloadInterval);
            yield return new WaitForSeconds(ReloadInterval);
        }
        else
        {
            yield return new WaitForSeconds(ReloadInterval);
        }
        reload();
    }

    private void reload()
    {
        attackAvailable = true;
    }

    private void activateAttackWithDelay()
    {
        StartCoroutine(triggerAttack(true));
    }

    private void deactivateAttack()
    {
        StartCoroutine(triggerAttack(false));
    }


    IEnumerator triggerAttack(bool mode)
    {
        yield return new WaitForSeconds(1);
        attackAvailable = mode;
    }
}
