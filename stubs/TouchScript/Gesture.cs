// Small replacement for the TouchScript library (not its code): only what the game's scripts call.
// Gesture base class, its state enum and the StateChanged event args. Touches are fed by TouchHost.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class GestureStateChangeEventArgs : EventArgs
    {
        public Gesture.GestureState State { get; private set; }
        public Gesture.GestureState PreviousState { get; private set; }

        public GestureStateChangeEventArgs(Gesture.GestureState state, Gesture.GestureState previousState)
        {
            State = state;
            PreviousState = previousState;
        }
    }

    /// <summary>
    /// Base of all gestures. Resting state is Idle; a gesture holding the touch is Possible until it
    /// recognizes (Began/Changed/Ended for pans, Recognized for press/release). A disabled gesture,
    /// or one on an inactive object, receives nothing; disabling it mid-touch cancels it.
    /// </summary>
    public class Gesture : MonoBehaviour
    {
        public enum GestureState { Idle, Possible, Began, Changed, Ended, Cancelled, Recognized }

        // Touch state is not serialized, so a copy (Instantiate) starts Idle with no touches, as in TouchScript.
        [NonSerialized] private GestureState state = GestureState.Idle;
        [NonSerialized] private GestureState previousState = GestureState.Idle;
        private readonly List<TouchPoint> activeTouches = new List<TouchPoint>();
        [NonSerialized] private ReadOnlyCollection<TouchPoint> activeTouchesView;

        public event EventHandler<GestureStateChangeEventArgs> StateChanged;

        public GestureState State { get { return state; } }

        /// <summary>Touches this gesture currently holds (read-only, live).</summary>
        public IList<TouchPoint> ActiveTouches
        {
            get { return activeTouchesView ?? (activeTouchesView = activeTouches.AsReadOnly()); }
        }

        /// <summary>Screen position of the first active touch; (NaN, NaN) when none is active.</summary>
        public Vector2 ScreenPosition
        {
            get { return activeTouches.Count > 0 ? activeTouches[0].Position : new Vector2(float.NaN, float.NaN); }
        }

        /// <summary>Changes the state and raises StateChanged (also for Changed -> Changed, once per move).</summary>
        protected void setState(GestureState value)
        {
            previousState = state;
            state = value;
            EventHandler<GestureStateChangeEventArgs> handler = StateChanged;
            if (handler != null) handler(this, new GestureStateChangeEventArgs(state, previousState));
        }

        // Unity message: turning a gesture off drops its touch; a running pan is Cancelled first.
        protected virtual void OnDisable()
        {
            if (state == GestureState.Began || state == GestureState.Changed) setState(GestureState.Cancelled);
            ResetGesture(false);
        }

        internal bool ReceivesTouches
        {
            get { return this != null && enabled && gameObject.activeInHierarchy; }
        }

        internal bool HasTouch(TouchPoint touch)
        {
            return activeTouches.Contains(touch);
        }

        internal virtual void TouchBegan(TouchPoint touch)
        {
            activeTouches.Add(touch);
        }

        internal virtual void TouchMoved(TouchPoint touch, Vector3 worldDelta, Vector3 localDelta)
        {
        }

        internal virtual void TouchEnded(TouchPoint touch)
        {
        }

        /// <summary>Drops the touches and goes back to Idle (raising StateChanged unless silent).</summary>
        internal virtual void ResetGesture(bool silent)
        {
            activeTouches.Clear();
            if (state == GestureState.Idle) return;
            if (silent) { previousState = state; state = GestureState.Idle; }
            else setState(GestureState.Idle);
        }
    }
}
