// Stand-in for DOTween (DG.Tweening): tween settings and the shortcut tweens on engine and TMPro objects.
using System;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween { t.onWaypointChange = action; return t; }

        /// <summary>
        /// subdivisionsXSegment is ignored here, while DOTween uses it to set how many points each
        /// curved path segment gets.
        /// </summary>
        public static Vector3[] PathGetDrawPoints(this Tween t, int subdivisionsXSegment)
            => t is PathTween p ? p.Points() : new Vector3[0];
    }

    public static class ShortcutExtensions
    {
        private static readonly System.Random scrambleRandom = new System.Random(1);

        public static Tween DOAnchorPosX(this RectTransform t, float endValue, float duration)
            => DOTween.Value(t, () => t.anchoredPosition.x, x => { var p = t.anchoredPosition; p.x = x; t.anchoredPosition = p; }, endValue, duration, DOTween.Lerp);

        public static Tween DOAnchorPosY(this RectTransform t, float endValue, float duration)
            => DOTween.Value(t, () => t.anchoredPosition.y, y => { var p = t.anchoredPosition; p.y = y; t.anchoredPosition = p; }, endValue, duration, DOTween.Lerp);

        public static Tween DOScale(this Transform t, Vector3 endValue, float duration)
            => DOTween.Value(t, () => t.localScale, v => t.localScale = v, endValue, duration, DOTween.Lerp);

        public static Tween DOScale(this Transform t, float endValue, float duration)
            => t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tween DOScale(this TextMeshProUGUI text, float endValue, float duration)
            => text.transform.DOScale(endValue, duration);

        public static Tween DOLocalMove(this Transform t, Vector3 endValue, float duration)
            => DOTween.Value(t, () => t.localPosition, v => t.localPosition = v, endValue, duration, DOTween.Lerp);

        public static Tween DOFade(this Image image, float endValue, float duration)
            => DOTween.Value(image, () => image.color.a, a => { var c = image.color; c.a = a; image.color = c; }, endValue, duration, DOTween.Lerp);

        public static Tween DOFade(this CanvasGroup group, float endValue, float duration)
            => DOTween.Value(group, () => group.alpha, a => group.alpha = a, endValue, duration, DOTween.Lerp);

        /// <summary>
        /// richTextEnabled is ignored here; in DOTween, true keeps rich-text tags whole while the
        /// text animates.
        /// </summary>
        public static Tween DOText(this Text text, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None)
            => DOTween.Value(text, () => text.text, s => text.text = s, endValue, duration, (a, b, f) => TextAt(a, b, f, scrambleMode));

        public static Tween DOText(this TextMeshProUGUI text, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None)
            => DOTween.Value(text, () => text.text, s => text.text = s, endValue, duration, (a, b, f) => TextAt(a, b, f, scrambleMode));

        // The first part of the end text is revealed; the rest shows the old text, or random digits when scrambling.
        private static string TextAt(string from, string to, float f, ScrambleMode mode)
        {
            from ??= "";
            to ??= "";
            if (f >= 1) return to;
            int n = Math.Clamp((int)Math.Round(to.Length * f), 0, to.Length);
            var sb = new StringBuilder(to, 0, n, to.Length);
            // Only Numerals scrambles here; DOTween's other scramble modes also fill the
            // unrevealed part with random characters, where this stub shows the old text.
            if (mode == ScrambleMode.Numerals)
                for (int i = n; i < to.Length; i++) sb.Append((char)('0' + scrambleRandom.Next(10)));
            else if (from.Length > n)
                sb.Append(from, n, from.Length - n);
            return sb.ToString();
        }
    }
}
