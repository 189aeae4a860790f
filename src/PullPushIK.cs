/*
 * Fakes hand holding between the figures next to the robot by sliding their hand bones toward
 * preset offsets while an arrow key is held. Start reads the first left and right hand-holding
 * targets from the Controller on gameController and records the neutral local positions of their
 * hand children. Update then eases both hands of both holders, every frame, toward the
 * right-movement, left-movement or neutral targets.
 */
using UnityEngine;

/// <summary>
/// Made, because seven fingers had problem with holding hands together. This script only fakes it so it looks like hand holding. 
/// </summary>
public class PullPushIK : MonoBehaviour
{
    /// <summary>
    /// Must carry a Controller whose HandsTargetLeft and HandsTargetRight hold at least one
    /// Transform each, because Start reads index 0 of both.
    /// </summary>
    [SerializeField] GameObject gameController;
    private Transform robotTransform;
    private System.Collections.Generic.List<Transform> grandmaKidsList;
    private Transform firstLeftHandHolding;
    private Transform firstRightHandHolding;
    private Vector3 lHandNeutral;
    private Vector3 rHandNeutral;
    private Vector3 lHandLeftMovement;
    private Vector3 rHandLeftMovement;
    private Vector3 lHandRightMovement;
    private Vector3 rHandRightMovement;
    /// <summary>
    /// Fraction of the remaining gap closed per frame by the Lerp calls, not a time in seconds.
    /// </summary>
    private float tweenTime = 0.3f;

    // Start is called before the first frame update
    void Start()
    {
        Controller controllerScript = gameController.GetComponent<Controller>();

        robotTransform = GetComponent<Transform>();
        firstLeftHandHolding = (Transform)controllerScript.HandsTargetLeft[0];
        firstRightHandHolding = (Transform)controllerScript.HandsTargetRight[0];
        // Both holders share these neutrals: the left neutral comes from the left holder's left
        // hand, and the right neutral from the right holder's right hand.
        lHandNeutral = firstLeftHandHolding.Find("Bip002 L Hand").localPosition;
        rHandNeutral = firstRightHandHolding.Find("Bip002 R Hand").localPosition;

        // The right-arrow pose shifts both hands by (-0.4, 0.2, 0.1) in local space; the
        // left-arrow pose below uses (0.4, 0.2, 0.3).
        rHandRightMovement = rHandNeutral + new Vector3(-0.4f, 0.2f, 0.1f);
        lHandRightMovement = lHandNeutral + new Vector3(-0.4f, 0.2f, 0.1f);

        rHandLeftMovement = rHandNeutral + new Vector3(0.4f, 0.2f, 0.3f);
        lHandLeftMovement = lHandNeutral + new Vector3(0.4f, 0.2f, 0.3f);
    }

    // Update is called once per frame
    void Update()
    {
        // Right arrow is checked first, so holding both arrows gives the right-movement pose.
        if (Input.GetKey(KeyCode.RightArrow))
        {
            // Each Lerp closes 30% of the remaining distance per frame: a gap of 1 becomes 0.7,
            // then 0.49. The hands therefore ease in, and their speed depends on frame rate.
            firstLeftHandHolding.Find("Bip002 L Hand").localPosition = Vector3.Lerp(firstLeftHandHolding.Find("Bip002 L Hand").localPosition, lHandRightMovement, tweenTime);
            firstLeftHandHolding.Find("Bip002 R Hand").localPosition = Vector3.Lerp(firstLeftHandHolding.Find("Bip002 R Hand").localPosition, rHandRightMovement, tweenTime);

            firstRightHandHolding.Find("Bip002 R Hand").localPosition = Vector3.Lerp(firstRightHandHolding.Find("Bip002 R Hand").localPosition, rHandRightMovement, tweenTime);
            firstRightHandHolding.Find("Bip002 L Hand").localPosition = Vector3.Lerp(firstRightHandHolding.Find("Bip002 L Hand").localPosition, lHandRightMovement, tweenTime);
        }
        else if (Input.GetKey(KeyCode.LeftArrow))
        {
            firstLeftHandHolding.Find("Bip002 L Hand").localPosition = Vector3.Lerp(firstLeftHandHolding.Find("Bip002 L Hand").localPosition, lHandLeftMovement, tweenTime);
            firstLeftHandHolding.Find("Bip002 R Hand").localPosition = Vector3.Lerp(firstLeftHandHolding.Find("Bip002 R Hand").localPosition, rHandLeftMovement, tweenTime);

            firstRightHandHolding.Find("Bip002 R Hand").localPosition = Vector3.Lerp(firstRightHandHolding.Find("Bip002 R Hand").localPosition, rHandLeftMovement, tweenTime);
            firstRightHandHolding.Find("Bip002 L Hand").localPosition = Vector3.Lerp(firstRightHandHolding.Find("Bip002 L Hand").localPosition, lHandLeftMovement, tweenTime);
        }
        else
        {
            // With no arrow held, the hands ease back to the neutral positions recorded in Start.
            firstLeftHandHolding.Find("Bip002 L Hand").localPosition = Vector3.Lerp(firstLeftHandHolding.Find("Bip002 L Hand").localPosition, lHandNeutral, tweenTime);
            firstLeftHandHolding.Find("Bip002 R Hand").localPosition = Vector3.Lerp(firstLeftHandHolding.Find("Bip002 R Hand").localPosition, rHandNeutral, tweenTime);

            firstRightHandHolding.Find("Bip002 R Hand").localPosition = Vector3.Lerp(firstRightHandHolding.Find("Bip002 R Hand").localPosition, rHandNeutral, tweenTime);
            firstRightHandHolding.Find("Bip002 L Hand").localPosition = Vector3.Lerp(firstRightHandHolding.Find("Bip002 L Hand").localPosition, lHandNeutral, tweenTime);
        }

    }
}
