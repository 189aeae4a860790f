/*
 * Runs the end-of-match results screen. When the end-match event fires, the window springs open
 * and one DOTween sequence counts up meters, kids and points in turn, then brings in the coin
 * display while points grow by the collected coins. Tweens write plain int fields, and Update
 * copies changes into the labels. The X2 button appears only if an ad is ready, and after a
 * completed rewarded ad it adds the shown points again.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PanelEndGameManager : MonoBehaviour
{
    [SerializeField] private GameObject EndGamePanel;
    [SerializeField] private GameObject EndGamePanelWindow;
    [SerializeField] private ParticleSystem CoinFountain;
    [SerializeField] private Counters counters;

    [SerializeField] private TextMeshProUGUI metersTM;
    [SerializeField] private TextMeshProUGUI kidsTM;
    [SerializeField] private TextMeshProUGUI pointsTM;

    [SerializeField] private GameObject metersContainer;
    [SerializeField] private GameObject kidsContainer;
    [SerializeField] private GameObject pointsContainer;
    [SerializeField] private Button ButtonX2;

    [SerializeField] private bool addCurencyOnGameEnd = true;
    [SerializeField] private float scaleTo = 2f;

    private float counterDuration = 1;
    private float scaleDuration = 0.5f;

    private Transform metersTransform;
    private Transform kidsTransform;
    private Transform pointsTransform;

    private int meters, lastMeters;
    private int kids, lastKids;
    private int points, lastPoints;


    private Vector3 endGamePanelChildInitScale;

    private void Awake()
    {
        DOTween.showUnityEditorReport = true;
        DOTween.logBehaviour = LogBehaviour.Verbose;

        metersTransform = metersTM.GetComponent<Transform>();
        kidsTransform = kidsTM.GetComponent<Transform>();
        pointsTransform = pointsTM.GetComponent<Transform>();

        endGamePanelChildInitScale = EndGamePanel.transform.GetChild(0).localScale;

        // The X2 button starts hidden at zero scale and only grows in from ActivateEndGamePanel.
        ButtonX2.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Tweens only change the counter fields, and each label is rebuilt only when its value differs
    /// from the last one written.
    /// </summary>
    private void Update()
    {
        if (lastMeters != meters)
        {
            lastMeters = meters;
            metersTM.text = meters.ToString();
        }

        if (lastKids != kids)
        {
            lastKids = kids;
            kidsTM.text = kids.ToString();
        }

        if (lastPoints != points)
        {
            lastPoints = points;
            pointsTM.text = "+ " + points.ToString();
        }
    }

    private void OnEnable()
    {
        EventManager.SubscribeToEventEndMatchLogicsFinished(ActivateEndGamePanel);
    }

    private void OnDisable()
    {
        EventManager.UnsubscribeFromEventEndMatchLogicsFinished(ActivateEndGamePanel);
    }

    private void OnDestroy()
    {
        // Kills every running DOTween tween, not just this panel's, without completing them.
        DOTween.KillAll(false);
        EventManager.UnsubscribeFromEventEndMatchLogicsFinished(ActivateEndGamePanel);
    }

    public void OnX2Clicked()
    {
        // Disabling the button and its shine before the ad shows blocks a second request from the
        // same panel.
        ButtonX2.interactable = false;
        ButtonX2.transform.GetComponent<Coffee.UIExtensions.UIShiny>().enabled = false;

        ShowRewardedVideoAd();
    }


    public void ShowRewardedVideoAd()
    {
        MisaTia.Ads.Instance.ShowRewardedVideoAd((completed) =>
        {
            if (completed)
            {
                // Doubles the points currently shown, which were already added when the panel
                // opened. For example, 360 shown adds 360 more and counts on from 360 to 720.
                UserData.AddAndSaveCurrency(points);
                TweenPoints(points * 2, false);
                ButtonX2.transform.DOScale(0, scaleDuration);
            }
            else
            {
                // The button shrinks away whether or not the ad completed, so the offer is made
                // once per panel.
                ButtonX2.transform.DOScale(0, scaleDuration);
            }
            return;
        });
    }


    private Sequence TweenMeters(int tweenTo)
    {
        // Resetting to zero makes the count start from 0 each time. The scale-up runs alongside
        // the count and the scale-down follows it, about 1.5 seconds in all.
        meters = 0;

        Sequence sequenceTweenMeters = DOTween.Sequence();
        sequenceTweenMeters.Append(
            DOTween.To(() => meters, x => meters = x, tweenTo, counterDuration))
            .OnStart(() =>
            {
                // Moving the container to the last sibling draws it over the others while it is
                // scaled up.
                metersContainer.transform.SetAsLastSibling();
            });

        sequenceTweenMeters.Join(metersContainer.transform.DOScale(scaleTo, scaleDuration));
        sequenceTweenMeters.Append(metersContainer.transform.DOScale(1, scaleDuration));

        return sequenceTweenMeters;
    }


    private Sequence TweenKids(int tweenTo)
    {
        // Same shape as TweenMeters at half the durations.
        kids = 0;
        Sequence sequenceTweenKids = DOTween.Sequence();

        sequenceTweenKids
            .Append(DOTween.To(() => kids, x => kids = x, tweenTo, counterDuration / 2).
            OnStart(() =>
            {
                kidsContainer.transform.SetAsLastSibling();
            }));

        sequenceTweenKids.Join(kidsContainer.transform.DOScale(scaleTo, scaleDuration / 2));
        sequenceTweenKids.Append(kidsContainer.transform.DOScale(1, scaleDuration / 2));

        return sequenceTweenKids;
    }

    private Sequence TweenPoints(int tweenTo, bool fromZero = true)
    {
        if (fromZero)
        {
            // With fromZero false the count continues from the current value, so the coin and X2
            // steps add on top of what is shown.
            points = 0;
        }

        Sequence sequenceTweenPoints = DOTween.Sequence();
        sequenceTweenPoints.Append(
            DOTween.To(() => points, x => points = x, tweenTo, counterDuration)
                .OnStart(() =>
                {
                    pointsContainer.transform.SetAsLastSibling();
                    if (CoinFountain) { CoinFountain.Play(); };
                })
                .OnComplete(() =>
                {
                    if (CoinFountain) { CoinFountain.Stop(); };
                })
                );
        sequenceTweenPoints.Join(pointsContainer.transform.DOScale(scaleTo, scaleDuration));
        sequenceTweenPoints.Append(pointsContainer.transform.DOScale(1, scaleDuration));

        return sequenceTweenPoints;
    }

    private void ActivateEndGamePanel()
    {
        // The window starts at a tenth of the first child's initial scale and springs back to it
        // with an elastic ease over one second.
        EndGamePanelWindow.transform.localScale = endGamePanelChildInitScale / 10;
        EndGamePanel.SetActive(true);

        Sequence endGameScaleSequence = DOTween.Sequence();
        endGameScaleSequence.Append(EndGamePanelWindow.transform.DOScale(endGamePanelChildInitScale, 1f).SetEase(Ease.OutElastic));
        endGameScaleSequence.Append(TweenMeters((int)counters.Meters));
        endGameScaleSequence.Append(TweenKids(counters.MaxKids));
        // Points are meters times kids; for example, 120 meters and 3 kids count up to 360.
        endGameScaleSequence.Append(TweenPoints((int)counters.Meters * counters.MaxKids, true));

        endGameScaleSequence.Append(ScreenCoin.Instance.ShowCoinContainer());
        endGameScaleSequence.Append(ScreenCoin.Instance.TweenCoinCounter(0));


        // Joined with the coin counter step, points keep rising from the shown value to include
        // collected coins, for example from 360 to 385 with 25 coins.
        endGameScaleSequence.Join(TweenPoints((int)counters.Meters * counters.MaxKids + counters.CollectedCoins, false));

        if (MisaTia.Ads.Instance != null)
        {
            if (MisaTia.Ads.Instance.AdReady())
            {
                endGameScaleSequence.Append(ButtonX2.transform.DOScale(1, scaleDuration));
            }
        }
        // Join starts the hide alongside the most recently appended step: the X2 grow if an ad was
        // ready, otherwise the coin counter.
        endGameScaleSequence.Join(ScreenCoin.Instance.HideTweenContainer());

        if (addCurencyOnGameEnd)
        {
            // Currency is saved as soon as the panel opens, not when the animation ends, and the
            // amount equals the final points target.
            UserData.AddAndSaveCurrency((int)counters.Meters * counters.MaxKids + counters.CollectedCoins);
        }
    }
}
