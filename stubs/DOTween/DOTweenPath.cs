// Stand-in for DOTween's DOTweenPath: moves its object along straight lines through the waypoints the host sets.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        public float duration = 1;
        public List<Vector3> wps = new List<Vector3>();
        public UnityEvent onComplete = new UnityEvent();

        [System.NonSerialized] private Tween tween;

        private void Awake() => GetTween();

        // Made paused and kept after it completes, so DORestart can replay it.
        public Tween GetTween()
        {
            // DOTween's path component plays on start and kills its tween on completion by
            // default; here the tween stays paused until DORestart.
            if (tween == null || tween.killed)
                tween = DOTween.Add(new PathTween(this)
                {
                    duration = duration, ease = Ease.Linear, target = transform, paused = true, autoKill = false,
                    onComplete = () => onComplete?.Invoke()
                });
            return tween;
        }

        /// <summary>
        /// Takes no fromHere argument, unlike DOTween's DORestart(bool fromHere = false).
        /// </summary>
        public void DORestart() => GetTween().Restart();
    }

    // The path starts where the object is when it first plays; every restart goes back there.
    internal sealed class PathTween : Tween
    {
        private readonly DOTweenPath owner;
        private Vector3? origin;
        private Vector3[] points;
        private int lastWaypoint;

        internal PathTween(DOTweenPath owner) => this.owner = owner;

        internal Vector3[] Points()
        {
            var list = new List<Vector3> { origin ?? owner.transform.position };
            list.AddRange(owner.wps);
            return list.ToArray();
        }

        internal override void Startup()
        {
            lastWaypoint = -1;
            if (TargetDestroyed) return;
            origin ??= owner.transform.position;
            points = Points();
        }

        internal override void Render(float local)
        {
            if (TargetDestroyed) return;
            float total = 0;
            for (int i = 1; i < points.Length; i++) total += Vector3.Distance(points[i - 1], points[i]);
            float f = Fraction(local), along = total * f;
            int reached = 0;
            Vector3 pos = points[0];
            if (f >= 1) { reached = points.Length - 1; pos = points[reached]; }
            else for (int i = 1; i < points.Length; i++)
            {
                float seg = Vector3.Distance(points[i - 1], points[i]);
                if (along >= seg) { along -= seg; reached = i; pos = points[i]; continue; }
                pos = DOTween.Lerp(points[i - 1], points[i], seg > 0 ? along / seg : 1);
                break;
            }
            owner.transform.position = pos;
            while (lastWaypoint < reached)
            {
                lastWaypoint++;
                onWaypointChange?.Invoke(lastWaypoint);
            }
        }
    }
}
