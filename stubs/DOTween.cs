// Stand-in for DOTween: the tweens the game starts, run by Engine's frames with linear easing.
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    public enum Ease { OutExpo }

    public enum LoopType { Restart }

    public class Tweener
    {
        internal object id, target;
        internal bool paused, killed;
        internal Action begin;
        internal Action<float> apply;
        internal float duration;
        private float elapsed;
        private int loops = 1;
        private TweenCallback onUpdate, onComplete;

        public Tweener SetId(object id)
        {
            this.id = id;
            return this;
        }

        public Tweener SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            return this;
        }

        /// <summary>
        /// The ease is ignored, so every tween runs linearly, unlike DOTween, which applies the
        /// given ease such as OutExpo.
        /// </summary>
        public Tweener SetEase(Ease ease) => this;

        public Tweener OnUpdate(TweenCallback action)
        {
            onUpdate = action;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal void Update(float deltaTime)
        {
            begin?.Invoke();
            begin = null;
            elapsed += deltaTime;
            bool done = elapsed >= duration - 0.001f;
            apply(done ? 1 : elapsed / duration);
            onUpdate?.Invoke();
            if (!done)
                return;
            elapsed = 0;
            if (--loops != 0)
                return;
            DOTween.Remove(t => t == this);
            onComplete?.Invoke();
        }
    }

    public static class DOTween
    {
        private static readonly List<Tweener> tweens = new List<Tweener>();

        public static Tweener To<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration)
        {
            T start = default;
            Tweener tween = new Tweener { duration = duration, begin = () => start = getter(), apply = k => setter((T)Lerp(start, endValue, k)) };
            tweens.Add(tween);
            return tween;
        }

        private static object Lerp(object from, object to, float k) => from switch
        {
            int i => (int)Math.Round(i + ((int)to - i) * k),
            float f => f + ((float)to - f) * k,
            Vector2 v => Vector2.LerpUnclamped(v, (Vector2)to, k),
            Vector3 v => Vector3.LerpUnclamped(v, (Vector3)to, k),
            _ => Color.LerpUnclamped((Color)from, (Color)to, k)
        };

        public static void Kill(object id) => Remove(t => Equals(t.id, id));

        public static void Pause(object id) => tweens.FindAll(t => Equals(t.id, id)).ForEach(t => t.paused = true);

        public static void Play(object id) => tweens.FindAll(t => Equals(t.id, id)).ForEach(t => t.paused = false);

        internal static void Remove(Predicate<Tweener> match)
        {
            tweens.FindAll(match).ForEach(t => t.killed = true);
            tweens.RemoveAll(match);
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tweener tween in tweens.ToArray())
                if (!tween.killed && !tween.paused)
                    tween.Update(deltaTime);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            On(target, DOTween.To(() => target.localPosition.x, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration));

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            On(target, DOTween.To(() => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration));

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) => On(target, DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration));

        public static void DOKill(this Transform target) => DOTween.Remove(t => t.target == target);

        private static Tweener On(Transform target, Tweener tween)
        {
            tween.target = target;
            return tween;
        }
    }
}
