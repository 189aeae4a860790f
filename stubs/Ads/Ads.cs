// Stand-in for the MisaTia ad service (MisaTia.Ads): no ad is ready and no rewarded video completes unless a test sets so.
using System;
using UnityEngine;

namespace MisaTia
{
    public class Ads : MonoBehaviour
    {
        public static Ads Instance { get; private set; }

        public bool adReady;
        public bool rewardedVideoCompletes;

        private void Awake() => Instance = this;

        private void OnDestroy()
        {
            if (ReferenceEquals(Instance, this)) Instance = null;
        }

        public bool AdReady() => adReady;

        // Answers at once: the video counts as watched only when rewardedVideoCompletes is set.
        public void ShowRewardedVideoAd(Action<bool> onClosed) => onClosed?.Invoke(rewardedVideoCompletes);
    }
}
