// Small replacement for the TouchScript library (not its code): only what the game's scripts call.
// PressGesture (fires Pressed when the touch goes down) and ReleaseGesture (fires Released when it goes up).
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class PressGesture : Gesture
    {
        public event EventHandler<EventArgs> Pressed;

        internal override void TouchBegan(TouchPoint touch)
        {
            base.TouchBegan(touch);
            setState(GestureState.Recognized);
            EventHandler<EventArgs> handler = Pressed;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }

    public class ReleaseGesture : Gesture
    {
        public event EventHandler<EventArgs> Released;

        internal override void TouchBegan(TouchPoint touch)
        {
            base.TouchBegan(touch);
            setState(GestureState.Possible);
        }

        // ScreenPosition still holds the release position while Released runs.
        internal override void TouchEnded(TouchPoint touch)
        {
            setState(GestureState.Recognized);
            EventHandler<EventArgs> handler = Released;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
