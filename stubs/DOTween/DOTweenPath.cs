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

        private Tween tween;

        private void Awake() => GetTween();

        // Made paused and kept after it completes, so DORestart can replay it.
        public Tween GetTween()
        {
            if (tween == null || tween.killed)
            {
                var points = new List<Vector3> { transform.position };
                points.AddRange(wps);
                tween = DOTween.Add(new PathTween(transform, points.ToArray())
                {
                    duration = duration, ease = Ease.Linear, target = transform, paused = true, autoKill = false,
                    onComplete = () => this.onComplete?.Invoke()
                });
            }
            return tween;
        }

        public void DORestart() => GetTween().Restart();
    }

    internal sealed class PathTween : Tween
    {
        internal readonly Vector3[] points;
        private readonly Transform mover;
        private int lastWaypoint;

        internal PathTween(Transform mover, Vector3[] points) { this.mover = mover; this.points = points; }

        internal override void Startup() => lastWaypoint = -1;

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
            mover.position = pos;
            while (lastWaypoint < reached) onWaypointChange?.Invoke(++lastWaypoint);
        }
    }
}
