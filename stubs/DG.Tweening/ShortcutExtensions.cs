// Stand-in for the DOTween tweening plugin: the DO... shortcuts on Transform and Image.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration,
                () => start = target.localScale,
                p => target.localScale = Vector3.Lerp(start, endValue, p)));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration,
                () => start = target.position,
                p => target.position = Vector3.Lerp(start, endValue, p)));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration,
                () => start = target.localPosition,
                p => target.localPosition = Vector3.Lerp(start, endValue, p)));
        }

        /// <summary>Moves only the local x; snapping rounds it to whole numbers.</summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return DOTween.Add(new Tweener(target, duration,
                () => start = target.localPosition.x,
                p =>
                {
                    float x = Mathf.Lerp(start, endValue, p);
                    if (snapping) x = (float)Math.Round(x);
                    Vector3 local = target.localPosition;
                    target.localPosition = new Vector3(x, local.y, local.z);
                }));
        }

        /// <summary>Moves to endValue in numJumps arcs, each rising jumpPower above the straight line.</summary>
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 start = Vector3.zero;
            int jumps = Math.Max(1, numJumps);
            return DOTween.Add(new Tweener(target, duration,
                () => start = target.position,
                p =>
                {
                    float s = p * jumps % 1f;       // progress within the current jump
                    float height = jumpPower * 4f * s * (1f - s);
                    target.position = Vector3.Lerp(start, endValue, p) + new Vector3(0f, height, 0f);
                }));
        }

        /// <summary>
        /// Moves from the current position through the path's points at an even speed. CatmullRom
        /// curves through them, sampled with resolution points per stretch; Linear goes straight.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            // pathMode is never read in this stub; in DOTween it only decides how a look-at
            // orientation along the path is worked out, and this stub has no way to set one.
            List<Vector3> line = null;
            float[] lengths = null;
            return DOTween.Add(new Tweener(target, duration,
                () =>
                {
                    var points = new List<Vector3> { target.position };
                    points.AddRange(path);
                    line = pathType == PathType.CatmullRom ? CatmullRom(points, Math.Max(1, resolution)) : points;
                    lengths = new float[line.Count];
                    for (int i = 1; i < line.Count; i++)
                        lengths[i] = lengths[i - 1] + (line[i] - line[i - 1]).magnitude;
                },
                p => target.position = PointAt(line, lengths, p)));
        }

        /// <summary>Shakes the scale around its start, vibrato times a second, back to the start at the end.</summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1f,
            int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            Vector3 start = Vector3.zero;
            Vector3 direction = RandomDirection();
            int shake = -1;
            int shakes = Math.Max(1, (int)Math.Round(vibrato * duration));
            return DOTween.Add(new Tweener(target, duration,
                () => start = target.localScale,
                p =>
                {
                    if (p >= 1f) { target.localScale = start; return; }
                    int current = (int)(p * shakes);
                    if (current != shake)
                    {
                        // Each new shake swings back the other way, turned by up to randomness degrees.
                        shake = current;
                        Vector3 turned = Vector3.Lerp(direction * -1f, RandomDirection(), Mathf.Clamp01(randomness / 180f));
                        direction = turned.magnitude > 0.0001f ? turned.normalized : RandomDirection();
                    }
                    float amount = fadeOut ? strength * (1f - p) : strength;
                    target.localScale = start + direction * amount;
                }));
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float start = 0f;
            return DOTween.Add(new Tweener(target, duration,
                () => start = target.fillAmount,
                p => target.fillAmount = Mathf.Lerp(start, Mathf.Clamp01(endValue), p)));
        }

        static Vector3 RandomDirection()
        {
            Vector3 v = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
            return v.magnitude > 0.0001f ? v.normalized : new Vector3(0f, 1f, 0f);
        }

        static List<Vector3> CatmullRom(List<Vector3> points, int resolution)
        {
            var line = new List<Vector3> { points[0] };
            for (int i = 0; i < points.Count - 1; i++)
            {
                Vector3 p0 = points[Math.Max(i - 1, 0)];
                Vector3 p1 = points[i];
                Vector3 p2 = points[i + 1];
                Vector3 p3 = points[Math.Min(i + 2, points.Count - 1)];
                for (int k = 1; k <= resolution; k++)
                {
                    float t = (float)k / resolution;
                    float t2 = t * t, t3 = t2 * t;
                    line.Add((p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2
                        + (p1 * 3f - p0 - p2 * 3f + p3) * t3) * 0.5f);
                }
            }
            return line;
        }

        static Vector3 PointAt(List<Vector3> line, float[] lengths, float p)
        {
            float total = lengths[lengths.Length - 1];
            if (line.Count == 1 || total <= 0f) return line[line.Count - 1];
            float distance = Mathf.Clamp01(p) * total;
            int i = 1;
            while (i < line.Count - 1 && lengths[i] < distance) i++;
            float stretch = lengths[i] - lengths[i - 1];
            float t = stretch > 0f ? (distance - lengths[i - 1]) / stretch : 1f;
            return Vector3.Lerp(line[i - 1], line[i], t);
        }
    }
}
