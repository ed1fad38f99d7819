// Stand-in for the DOTween tweening library (DG.Tweening): DOMove on transforms and DOFade on UI
// images, eased (out-quad, DOTween's default) on the engine's clock by a hidden runner object.
// Written for this project from its callers; not the library's code.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tweener
    {
        internal float m_Elapsed;
        internal readonly float m_Duration;
        public bool IsComplete { get; private set; }

        protected Tweener(float duration)
        {
            m_Duration = duration;
            TweenRunner.Add(this);
        }

        internal abstract bool TargetAlive { get; }
        protected abstract void Apply(float eased);

        // Returns false once the tween is over.
        internal bool Step(float dt)
        {
            if (IsComplete || !TargetAlive) return false;
            m_Elapsed += dt;
            float t = m_Duration <= 0 ? 1 : Mathf.Clamp01(m_Elapsed / m_Duration);
            Apply(1 - (1 - t) * (1 - t));
            if (t < 1) return true;
            IsComplete = true;
            return false;
        }
    }

    sealed class Tween<T> : Tweener
    {
        readonly UnityEngine.Object m_Target;
        readonly T m_From, m_To;
        readonly Func<T, T, float, T> m_Lerp;
        readonly Action<T> m_Set;

        internal Tween(UnityEngine.Object target, T from, T to, float duration, Func<T, T, float, T> lerp, Action<T> set) : base(duration)
        {
            m_Target = target;
            m_From = from;
            m_To = to;
            m_Lerp = lerp;
            m_Set = set;
        }

        internal override bool TargetAlive => m_Target != null;
        protected override void Apply(float eased) => m_Set(m_Lerp(m_From, m_To, eased));
    }

    // Advances every tween in its Update, as DOTween's own hidden component does.
    sealed class TweenRunner : MonoBehaviour
    {
        static TweenRunner s_Runner;
        static readonly List<Tweener> s_Tweens = new List<Tweener>();

        internal static void Add(Tweener tween)
        {
            if (s_Runner == null)
            {
                s_Tweens.Clear();
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<TweenRunner>();
            }
            s_Tweens.Add(tween);
        }

        void Update()
        {
            foreach (Tweener t in s_Tweens.ToArray())
                if (!t.Step(Time.deltaTime)) s_Tweens.Remove(t);
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The start value (the position here, the alpha in DOFade) is read when the shortcut is
        /// called, and the first Update already applies the tween. DOTween reads the start value
        /// when the tween starts up on its first update, so here a change made to the target
        /// between the call and that update is overwritten.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            new Tween<Vector3>(target, target.position, endValue, duration, (a, b, t) => a + (b - a) * t,
                v => target.position = snapping ? new Vector3(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.y), Mathf.RoundToInt(v.z)) : v);
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this Image target, float endValue, float duration) =>
            new Tween<float>(target, target.color.a, endValue, duration, (a, b, t) => a + (b - a) * t,
                a => { Color c = target.color; c.a = a; target.color = c; });
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}
