// Small replacement for the TouchScript library (not its code): only what the game's scripts call.
// Transformer2D: while enabled, moves its object by the world delta of its own pan gesture.
using System;
using UnityEngine;
using TouchScript.Gestures.Simple;

namespace TouchScript.Behaviors
{
    public class Transformer2D : MonoBehaviour
    {
        private SimplePanGesture pan;

        // Subscribes to the SimplePanGesture (or PanGesture) on the same object, if there is one.
        protected virtual void OnEnable()
        {
            pan = GetComponent<SimplePanGesture>();
            if (pan != null) pan.Panned += HandlePanned;
        }

        protected virtual void OnDisable()
        {
            if (pan != null) pan.Panned -= HandlePanned;
            pan = null;
        }

        private void HandlePanned(object sender, EventArgs e)
        {
            SimplePanGesture gesture = (SimplePanGesture)sender;
            transform.position = transform.position + gesture.WorldDeltaPosition;
        }
    }
}
