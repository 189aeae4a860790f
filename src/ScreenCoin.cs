/*
 * Runs the on-screen coin pickup effect: a particle burst is placed at the coin's screen position,
 * flies to an anchor, and the coin panel slides in, pulses, counts up to the stored total and
 * slides back out. All steps are chained into one DOTween sequence, held in a field so that a new
 * pickup can kill a sequence still running. The panel starts off-screen and
 * `ShowCoinContainer`/`HideTweenContainer` move it between two X anchor positions.
 */
using DG.Tweening;
using UnityEngine;
using TMPro;

public class ScreenCoin : MonoBehaviour
{
    public static ScreenCoin Instance;
    [SerializeField] private Counters counters;

    [SerializeField] private RectTransform coinsContainer;

    [SerializeField] private TextMeshProUGUI coinCounter;

    [SerializeField] private GameObject coinImageInContainer;

    [SerializeField] private ParticleSystem coinImage;

    [SerializeField] private float containerAnchorXPos;

    [SerializeField] private Transform coinImageEndAnchor;

    private Vector3 initCoinImageScale;

    private Sequence sequence;

    private bool isContainerShown;

    private void Awake()
    {
        Instance = this;

        coinImage.gameObject.SetActive(false);
        // A zero-length tween snaps the panel off-screen to the left before the first frame, e.g.
        // anchor 20 and width 200 give x = -220.
        coinsContainer.DOAnchorPosX(-containerAnchorXPos - coinsContainer.rect.width, 0);

    }

    void Start()
    {
        coinCounter.text = counters.CollectedCoins.ToString();
    }

    public Tween ShowCoinContainer()
    {
        // Slides the panel to the visible anchor over 0.5 s; the returned tween lets a sequence
        // join or append it.
        return coinsContainer.DOAnchorPosX(containerAnchorXPos, 0.5f);
    }

    public Tween HideTweenContainer()
    {
        return coinsContainer.DOAnchorPosX(-containerAnchorXPos - coinsContainer.rect.width, 1f);
    }

    public Tween TweenCoinCounter(int to)
    {
        // Over 1 s the label moves to the new number, showing random digits for characters not yet
        // settled.
        return coinCounter.DOText(to.ToString(), 1f, scrambleMode: ScrambleMode.Numerals);
    }

    public void OnCoinCollected(int currency, Vector3 coinWorldPos)
    {
        // Converts the coin's world position to screen pixels so the particle starts exactly where
        // the coin vanished on screen.
        coinImage.transform.position = Camera.main.WorldToScreenPoint(coinWorldPos);
        coinImage.gameObject.SetActive(true);

        // Killing the previous sequence lets rapid pickups restart the effect instead of stacking
        // tweens that move the same objects.
        if (sequence!=null)
        {
            sequence.Kill();
        }

        sequence = DOTween.Sequence();

        sequence.Append(coinImage.transform.DOLocalMove(coinImageEndAnchor.localPosition, 0.6f).SetEase(Ease.Linear).OnStart(() =>
        {
            // Stopping before playing restarts the burst from the beginning even if it was still
            // emitting.
            coinImage.Stop(); 
            coinImage.Play();
        }));


        // Joined rather than appended, so the panel slides in during the 0.6 s flight.
        sequence.Join(ShowCoinContainer().OnStart(() => isContainerShown = true));

        sequence.Append(coinImageInContainer.transform.DOScale(2, 0.5f).OnStart(() =>
        {
            if (GetComponent<ParticleSystem>() != null)
            {
                GetComponent<ParticleSystem>().Play();
            }
        }));
        sequence.Append(coinImageInContainer.transform.DOScale(1, 0.5f));
        // Reads `CollectedCoins` when the sequence is built, so the total must already be updated
        // before this method is called.
        sequence.Append(TweenCoinCounter(counters.CollectedCoins));
        // Deactivating the particle only when the slide-out completes keeps it visible through the
        // whole sequence.
        sequence.Append(HideTweenContainer().OnStart(() => isContainerShown = false).OnComplete(() => { coinImage.gameObject.SetActive(false); }));

        



    }
}
