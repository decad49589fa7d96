// Stand-in for DOTween (DG.Tweening): a small tween engine driven by the player loop. Each DO* call
// moves its value from where it is when the tween starts (after its delay) to the end over its
// duration, advanced once a frame by Time.deltaTime. Shakes and punches end where they started.
// A null or destroyed target just ends the tween, without callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Every DO* call adds a Tweener to one static list, which Host.FrameUpdate walks each frame
    /// and Host.Resetting empties. A tween's setup runs once, on its first frame past the delay or
    /// at Complete. It reads the start value and returns the setter that Advance and Complete feed
    /// with the eased progress. Dead tweens leave the list after each frame, and DOComplete and
    /// DOKill find the live tweens of a target through Each.
    /// </summary>
    public delegate void TweenCallback();

    /// <summary>The curves used; Unset and the default are OutQuad, the Flash ones plain curves.</summary>
    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, InBack, OutBack, InOutQuint, Flash, InFlash }

    public struct Color2
    {
        public Color ca, cb;
        public Color2(Color ca, Color cb) { this.ca = ca; this.cb = cb; }
    }

    public class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onStart, onComplete;
        internal Func<Action<float>> setup;
        internal bool dead;
        Action<float> apply;

        static readonly List<Tween> tweens = new List<Tween>();

        static Tween()
        {
            Host.FrameUpdate += () =>
            {
                // Like DOTween's safe mode, an error inside a tween ends that tween and is logged.
                foreach (var t in tweens.ToArray())
                    try { t.Advance(Time.deltaTime); }
                    catch (Exception e) { t.dead = true; Debug.LogWarning(e); }
                tweens.RemoveAll(t => t.dead);
            };
            Host.Resetting += () => tweens.Clear();
        }

        internal static T Add<T>(T t) where T : Tween { tweens.Add(t); return t; }

        bool Gone => target is UnityEngine.Object o ? o == null : target == null;

        void Advance(float dt)
        {
            if (dead) return;
            if (Gone) { dead = true; return; }
            elapsed += dt;
            if (elapsed < delay) return;
            Begin();
            float p = duration > 0 ? Math.Min(1, (elapsed - delay) / duration) : 1;
            apply(Evaluate(p));
            if (p >= 1) Complete();
        }

        void Begin()
        {
            if (apply != null) return;
            apply = setup();
            onStart?.Invoke();
        }

        internal void Complete()
        {
            if (dead) return;
            dead = true;
            if (Gone) return;
            Begin();
            apply(1);
            onComplete?.Invoke();
        }

        float Evaluate(float p)
        {
            const float c1 = 1.70158f, c3 = c1 + 1;
            switch (ease)
            {
                case Ease.Linear: case Ease.Flash: return p;
                case Ease.InQuad: case Ease.InFlash: return p * p;
                case Ease.InOutQuad: return p < 0.5f ? 2 * p * p : 1 - (2 - 2 * p) * (2 - 2 * p) / 2;
                case Ease.InBack: return c3 * p * p * p - c1 * p * p;
                case Ease.OutBack: return 1 + c3 * (p - 1) * (p - 1) * (p - 1) + c1 * (p - 1) * (p - 1);
                case Ease.InOutQuint: return p < 0.5f ? 16 * p * p * p * p * p : 1 - (float)Math.Pow(2 - 2 * p, 5) / 2;
                default: return p * (2 - p);
            }
        }

        internal static int Each(object target, Action<Tween> a)
        {
            var found = tweens.FindAll(t => !t.dead && t.target == target);
            found.ForEach(a);
            return found.Count;
        }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(object target, float duration, Func<Action<float>> setup, Ease ease = Ease.OutQuad)
        {
            return Tween.Add(new Tweener { target = target, duration = duration, setup = setup, ease = ease });
        }

        static Tweener Vector(Transform t, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, float, Vector3> at, Ease ease = Ease.OutQuad)
        {
            return To(t, duration, () => { var s = get(); return k => set(at(s, k)); }, ease);
        }

        static Tweener Lerp(Transform t, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end)
        {
            return Vector(t, duration, get, set, (s, k) => Vector3.LerpUnclamped(s, end(s), k));
        }

        // Shakes and punches: a swing that dies out, zero at both ends.
        static Vector3 Swing(float k, int vibrato, float phase) =>
            new Vector3(Mathf.Sin(k * vibrato * Mathf.PI * 2), Mathf.Sin(k * vibrato * Mathf.PI * 2 + phase), 0) * (1 - k);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            Lerp(target, duration, () => target.position, v => target.position = v, s => endValue);
        // Each moves its own axis only, so an X and a Y tween on one object run together.
        public static Tweener DOMoveX(this Transform target, float endValue, float duration) =>
            To(target, duration, () => { var s = target.position.x; return k => { var p = target.position; p.x = Mathf.LerpUnclamped(s, endValue, k); target.position = p; }; });
        public static Tweener DOMoveY(this Transform target, float endValue, float duration) =>
            To(target, duration, () => { var s = target.position.y; return k => { var p = target.position; p.y = Mathf.LerpUnclamped(s, endValue, k); target.position = p; }; });
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            Lerp(target, duration, () => target.localPosition, v => target.localPosition = v, s => endValue);
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Lerp(target, duration, () => target.localScale, v => target.localScale = v, s => endValue);
        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        /// <summary>
        /// Each Euler angle is lerped on its own, so turning from 350 to 10 goes back through 180
        /// degrees, where DOTween's default RotateMode.Fast takes the short 20-degree way.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) =>
            Lerp(target, duration, () => target.eulerAngles, v => target.eulerAngles = v, s => endValue);

        /// <summary>
        /// Here randomness and snapping are ignored and fadeOut is always on, so the swing is
        /// fixed, not random, and always dies out. DOTween picks random directions and keeps full
        /// strength when fadeOut is false.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            Vector(target, duration, () => target.localPosition, v => target.localPosition = v, (s, k) => s + Swing(k, vibrato, 1) * strength, Ease.Linear);
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90, int vibrato = 10, float randomness = 90, bool fadeOut = true) =>
            Vector(target, duration, () => target.localEulerAngles, v => target.localEulerAngles = v, (s, k) => s + new Vector3(0, 0, Swing(k, vibrato, 0).x * strength), Ease.Linear);
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true) =>
            Vector(target, duration, () => target.localScale, v => target.localScale = v, (s, k) => s + Vector3.one * (Swing(k, vibrato, 0).x * strength), Ease.Linear);
        /// <summary>
        /// Here elasticity and snapping are ignored; in DOTween, elasticity sets how far the punch
        /// swings back past the start.
        /// </summary>
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false) =>
            Vector(target, duration, () => target.localPosition, v => target.localPosition = v, (s, k) => s + punch * Swing(k, vibrato, 0).x, Ease.Linear);

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration) =>
            To(target, duration, () => { var s = target.anchoredPosition; return k => target.anchoredPosition = Vector2.LerpUnclamped(s, endValue, k); });
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration) =>
            To(target, duration, () => { var s = target.anchoredPosition; return k => target.anchoredPosition = new Vector2(s.x, Mathf.LerpUnclamped(s.y, endValue, k)); });

        public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
            To(target, duration, () => { var s = target.color; return k => target.color = Color.LerpUnclamped(s, endValue, k); });
        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            To(target, duration, () => { var s = target.color; return k => { var c = target.color; c.a = Mathf.LerpUnclamped(s.a, endValue, k); target.color = c; }; });
        public static Tweener DOFillAmount(this Image target, float endValue, float duration) =>
            To(target, duration, () => { var s = target.fillAmount; return k => target.fillAmount = Mathf.LerpUnclamped(s, endValue, k); });

        /// <summary>Writes the new text over the old one from the left, a share of it each frame.</summary>
        public static Tweener DOText(this Text target, string endValue, float duration) =>
            To(target, duration, () =>
            {
                var s = target.text ?? "";
                return k =>
                {
                    int n = Mathf.Clamp(Mathf.RoundToInt(endValue.Length * k), 0, endValue.Length);
                    target.text = endValue.Substring(0, n) + (k < 1 && s.Length > n ? s.Substring(n) : "");
                };
            }, Ease.Linear);

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration) =>
            To(target, duration, () => { var s = target.GetFloat(property); return k => target.SetFloat(property, Mathf.LerpUnclamped(s, endValue, k)); });

        public static Tweener DOColor(this LineRenderer target, Color2 startValue, Color2 endValue, float duration) =>
            To(target, duration, () => k =>
            {
                target.startColor = Color.LerpUnclamped(startValue.ca, endValue.ca, k);
                target.endColor = Color.LerpUnclamped(startValue.cb, endValue.cb, k);
            });

        /// <summary>Sends this target's tweens to their end and fires their OnComplete.</summary>
        public static int DOComplete(this Component target) => Tween.Each(target, t => t.Complete());

        /// <summary>Drops this target's tweens where they are, without callbacks.</summary>
        public static int DOKill(this Component target) => Tween.Each(target, t => t.dead = true);
    }
}
