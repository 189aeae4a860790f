/*
 * A collectible that Spawn places on a road and that Collect turns into a random award, after
 * which it shrinks, plays its particle and deactivates itself. Spawn restores the scale and the
 * collider that Collect removes, so the same object can be reused.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Coin : MonoBehaviour
{
    [SerializeField]
    private float scaleDuration;

    [Header("Award")]
    [SerializeField]
    private int minAward;
    [SerializeField]
    private int maxAward;

    private Transform coinBody;
    private ParticleSystem collectParticle;
    private Collider myCollider;
    private Vector3 initScale;

    void Awake()
    {
        coinBody = transform.GetChild(0).transform;
        collectParticle = TagsAndNamesHolder.FindChildByTag(TagsAndNamesHolder.COIN_PARTICLE, transform).GetComponent<ParticleSystem>();
        myCollider = GetComponentInChildren<BoxCollider>();
        initScale = coinBody.localScale; 
    }
   
    public void Spawn()
    {
        MultipleRoadsController roadsController = FindObjectOfType<MultipleRoadsController>();
        // Parenting under the road at index LastRoad makes the coin move with that road.
        transform.SetParent(roadsController.Roads[roadsController.LastRoad]);
        coinBody.localScale = initScale;
        myCollider.enabled = true;
    }

    public void Collect()
    {
        if (!GameController.Instance.IsGameStarted) return;
        // The integer overload excludes the maximum: minAward 5 and maxAward 10 give 5 to 9.
        int award = Random.Range(minAward, maxAward);
        
        PlaySound.Instance.PlayCollectCoinRandomSound();
        EventManager.RaiseEventCoinCollected(award, transform.position);
        // With the collider off, the coin stops reporting contacts while it shrinks.
        myCollider.enabled = false;
        coinBody.DOScale(0, scaleDuration);
        collectParticle.Play();
        StartCoroutine(disableWithDelay());
    }
    private IEnumerator disableWithDelay()
    {
        // Waits the particle's configured duration so the effect can finish before the object is
        // deactivated.
        yield return new WaitForSeconds(collectParticle.main.duration);
        gameObject.SetActive(false);
    }
}
