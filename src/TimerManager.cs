/*
 * Timers given to AddTimer are ticked once a frame by Update. Each tick adds Time.deltaTime to a
 * timer's elapsed and fires the timer once elapsed reaches its duration. The timers list is the
 * only state they share.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DJ
{
    /// <summary>
    /// Runs timers on the engine's clock: each calls back when its duration has passed, as many
    /// times as it loops (0 or less: for ever).
    /// </summary>
    public class TimerManager : MonoBehaviour
    {
        public class Timer
        {
            public float duration;
            public int loop;
            public Action callback;
            public float elapsed;

            public Timer(int id, float duration, int loop, bool ignoreTimeScale, Action callback)
            {
                this.duration = duration;
                this.loop = loop;
                this.callback = callback;
            }
        }

        private readonly List<Timer> timers = new List<Timer>();

        public void AddTimer(Timer timer)
        {
            timers.Add(timer);
        }

        void Update()
        {
            // Walks a snapshot, so a callback may add timers while the loop runs.
            foreach (Timer timer in timers.ToArray())
            {
                timer.elapsed += Time.deltaTime;
                if (timer.elapsed < timer.duration)
                {
                    continue;
                }
                // Keeps the overshoot, so duration 1 with elapsed 1.2 leaves 0.2; each entry fires
                // at most once a frame.
                timer.elapsed -= timer.duration;
                // With duration 1 and loop 2, added at time 0, the timer fires near 1s and 2s and
                // is removed just before the second callback; a loop of 0 or less is never
                // decremented.
                if (timer.loop > 0 && --timer.loop == 0)
                {
                    timers.Remove(timer);
                }
                if (timer.callback != null)
                {
                    timer.callback();
                }
            }
        }
    }
}
