// A small working replacement for DOTween (DG.Tweening), which no package registry serves:
// tweens and sequences with callbacks, intervals, inserts, loops and eases, run on scaled time by
// the frame driver. A tween dies with its target; a sequence with the target of any of its tweens;
// either with the object it is linked to.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InSine,
        OutSine,
        InQuad,
        OutCubic,
        OutQuint
    }

    public enum RotateMode
    {
        LocalAxisAdd
    }

    public static class DOTween
    {
        internal static List<Tween> s_tweens = new List<Tween>();

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            s_tweens.Add(s);
            return s;
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tween t in s_tweens.ToList())
            {
                if (!t.m_killed && !t.m_paused)
                {
                    t.Step(deltaTime);
                }
            }
            s_tweens.RemoveAll(t => t.m_killed);
        }

        internal static float Evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.InSine: return 1 - (float)Math.Cos(p * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(p * Math.PI / 2);
                case Ease.InQuad: return p * p;
                case Ease.OutCubic: return 1 - (1 - p) * (1 - p) * (1 - p);
                case Ease.OutQuint: return 1 - (float)Math.Pow(1 - p, 5);
                default: return p;
            }
        }
    }

    public abstract class Tween
    {
        public float timeScale = 1;
        internal object m_target;
        internal GameObject m_link;
        internal float m_duration;
        /// <summary>
        /// Every tween here defaults to Linear; DOTween defaults a tweener to OutQuad.
        /// </summary>
        internal Ease m_ease = Ease.Linear;
        // -1 loops forever.
        internal int m_loops = 1;
        internal bool m_paused;
        internal bool m_killed;
        float m_time;
        int m_loopsDone;

        // Shows the state at time t of one loop, t already eased.
        internal abstract void Render(float t);

        internal virtual bool TargetGone()
        {
            UnityEngine.Object o = m_target as UnityEngine.Object;
            return !ReferenceEquals(o, null) && !o;
        }

        internal virtual void Restart()
        {
        }

        internal void Goto(float t)
        {
            Render(m_duration <= 0 ? 0 : DOTween.Evaluate(m_ease, Math.Min(1, t / m_duration)) * m_duration);
        }

        internal void Step(float deltaTime)
        {
            if (TargetGone() || (!ReferenceEquals(m_link, null) && !m_link))
            {
                m_killed = true;
                return;
            }
            m_time += deltaTime * timeScale;
            while (m_time >= m_duration)
            {
                Goto(m_duration);
                m_loopsDone++;
                if (m_killed || m_duration <= 0 || (m_loops >= 0 && m_loopsDone >= m_loops))
                {
                    m_killed = true;
                    return;
                }
                m_time -= m_duration;
                Restart();
            }
            Goto(m_time);
        }
    }

    public class Tweener : Tween
    {
        Func<Action<float>> m_startup;
        Action<float> m_apply;

        // startup takes the start value when the tween first plays and gives the setter for a
        // progress of 0 to 1.
        internal Tweener(object target, float duration, Func<Action<float>> startup)
        {
            m_target = target;
            m_duration = duration;
            m_startup = startup;
            DOTween.s_tweens.Add(this);
        }

        internal override void Render(float t)
        {
            if (m_apply == null)
            {
                m_apply = m_startup();
            }
            m_apply(m_duration <= 0 ? 1 : t / m_duration);
        }
    }

    public class Sequence : Tween
    {
        class Item
        {
            public float m_start;
            public Tween m_tween;
            public TweenCallback m_call;
        }

        List<Item> m_items = new List<Item>();
        // The time shown last in this loop, below 0 before its start.
        float m_last = -1;

        internal Sequence()
        {
        }

        public Sequence Append(Tween t)
        {
            return Insert(m_duration, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.s_tweens.Remove(t);
            m_items.Add(new Item { m_start = atPosition, m_tween = t });
            m_duration = Math.Max(m_duration, atPosition + t.m_duration);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            m_items.Add(new Item { m_start = m_duration, m_call = callback });
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            m_duration += interval;
            return this;
        }

        internal override bool TargetGone()
        {
            return m_items.Any(i => i.m_tween != null && i.m_tween.TargetGone());
        }

        internal override void Restart()
        {
            m_last = -1;
        }

        internal override void Render(float t)
        {
            foreach (Item i in m_items.ToList())
            {
                if (i.m_call != null)
                {
                    if (i.m_start > m_last && i.m_start <= t)
                    {
                        i.m_call();
                    }
                }
                else if (t >= i.m_start && m_last < i.m_start + i.m_tween.m_duration)
                {
                    i.m_tween.Goto(t - i.m_start);
                }
                if (m_killed)
                {
                    return;
                }
            }
            m_last = t;
        }
    }

    public static class TweenExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.m_ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.m_loops = loops;
            return t;
        }

        public static T SetLink<T>(this T t, GameObject gameObject) where T : Tween
        {
            t.m_link = gameObject;
            return t;
        }

        // Pause and Kill do nothing on a null tween.
        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null)
            {
                t.m_paused = true;
            }
            return t;
        }

        public static void Kill(this Tween t)
        {
            if (t != null)
            {
                t.m_killed = true;
            }
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, delegate ()
            {
                float from = target.localPosition.y;
                return p => target.localPosition = new Vector3(target.localPosition.x, from + (endValue - from) * p, target.localPosition.z);
            });
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return new Tweener(target, duration, delegate ()
            {
                Quaternion from = target.localRotation;
                return p => target.localRotation = from * Quaternion.Euler(endValue * p);
            });
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tweener(target, duration, delegate ()
            {
                Color from = target.color;
                return p => target.color = new Color(from.r, from.g, from.b, from.a + (endValue - from.a) * p);
            });
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return new Tweener(target, duration, delegate ()
            {
                float from = target.fillAmount;
                return p => target.fillAmount = from + (endValue - from) * p;
            });
        }

        // Pauses or plays the running tweens whose target is this component.
        public static int DOPause(this Component target)
        {
            return SetPaused(target, true);
        }

        public static int DOPlay(this Component target)
        {
            return SetPaused(target, false);
        }

        static int SetPaused(Component target, bool paused)
        {
            List<Tween> list = DOTween.s_tweens.Where(t => t.m_target == (object)target && !t.m_killed).ToList();
            foreach (Tween t in list)
            {
                t.m_paused = paused;
            }
            return list.Count;
        }
    }
}
