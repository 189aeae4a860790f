/*
 * Uses a volumetric line as a charge gauge: Discharge shrinks its end point to a twentieth of the
 * length saved in Awake and fades it red, and Recharge grows it back over the given time, then
 * fades it green.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using VolumetricLines;

public class ChargeLine : MonoBehaviour, IRechargable
{
    private Vector3 initEndVector;
    private VolumetricLineBehavior line;

    [HideInInspector] public bool IsCharged = true;

    private void Awake()
    {
        line = GetComponent<VolumetricLineBehavior>();
        initEndVector = line.EndPos;
    }

    public void Recharge(float chargingTime)
    {
        StartCoroutine(rechargeWithTime(chargingTime));
    }

    public void Discharge(float dischargingTime)
    {
        IsCharged = false;
        DOTween.To(() => line.EndPos, x => line.EndPos = x, initEndVector / 20f, dischargingTime).SetEase(Ease.Linear);
        DOTween.To(() => line.LineColor, x => line.LineColor = x, Color.red, 1f);
    }

    private IEnumerator rechargeWithTime(float chargingTime)
    {
        DOTween.To(() => line.EndPos, x => line.EndPos = x, initEndVector, chargingTime).SetEase(Ease.Linear);
        // IsCharged becomes true only after the full charging time has passed, so callers see it
        // uncharged during the whole regrowth.
        yield return new WaitForSeconds(chargingTime);
        DOTween.To(()=>line.LineColor , x=> line.LineColor=x ,Color.green,1f);
        IsCharged = true;
    }
}
