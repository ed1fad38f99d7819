/*
 * Fires onLongPress once a press started by OnPointerDown has lasted durationThreshold seconds;
 * Update polls the elapsed time every frame.
 */
using UnityEngine;
using UnityEngine.Events;

namespace com.jalvator.alpha
{
    /// <summary>
    /// Raises onLongPress once a press on this object has lasted durationThreshold seconds.
    /// </summary>
    public class LongPressEventTrigger : MonoBehaviour
    {
        public float durationThreshold = 1f;
        public UnityEvent onLongPress = new UnityEvent();

        private bool isPointerDown;
        private bool longPressTriggered;
        private float timePressStarted;

        void Update()
        {
            // longPressTriggered limits it to one event per press: with a threshold of 1 s, a
            // press starting at 3.0 s fires on the first frame at or after 4.0 s.
            if (isPointerDown && !longPressTriggered && Time.time - timePressStarted >= durationThreshold)
            {
                longPressTriggered = true;
                onLongPress.Invoke();
            }
        }

        public void OnPointerDown()
        {
            // Each call restarts the timing and rearms the event.
            timePressStarted = Time.time;
            isPointerDown = true;
            longPressTriggered = false;
        }
    }
}
