// Small replacement for the TouchScript library (not its code): only what the game's scripts call.
// TouchHost: the host API that tests and the example use to simulate one finger on an object.
using System;
using System.Collections.Generic;
using UnityEngine;
using TouchScript.Gestures;

namespace TouchScript
{
    /// <summary>
    /// Simulates one touch at a time; everything happens synchronously inside the call.
    /// <list type="bullet">
    /// <item>Press(target, screenPos): the touch goes down on target. Every enabled gesture on an
    /// active object, on target and then on each parent up to the root, takes the touch:
    /// PressGesture goes Recognized and fires Pressed; ReleaseGesture and pan gestures go Possible.
    /// Throws if a touch is already down.</item>
    /// <item>Move(screenPos): pan gestures holding the touch get the delta (WorldDeltaPosition through
    /// Camera.main.ScreenToWorldPoint, or the screen delta if there is no main camera;
    /// LocalDeltaPosition in the parent's space) and go Began + PanStarted on the first move, Changed
    /// afterwards, then Panned. No-op without a touch or if the position did not change.</item>
    /// <item>Release() / Release(screenPos): (moves first, then) ReleaseGesture goes Recognized and
    /// fires Released; pans that began go Ended and fire PanCompleted; ScreenPosition still holds the
    /// touch during these. Then every gesture goes back to Idle with no touch (ScreenPosition NaN).
    /// No-op without a touch.</item>
    /// <item>Reset(): forgets the current touch without events (gestures silently Idle) and clears
    /// TouchManager's layers. UnityEngine.Host.Reset() calls it (hooked on first use of TouchHost or
    /// TouchManager).</item>
    /// </list>
    /// As in Unity (a touch drives the mouse, and TouchScript's mouse input is the mouse),
    /// Input.mousePosition follows the touch.
    /// A gesture disabled (or whose object is deactivated) during a touch drops it; re-enabling does
    /// not give it back.
    /// </summary>
    public static class TouchHost
    {
        private static TouchPoint current;
        private static readonly List<Gesture> gestures = new List<Gesture>();
        private static int nextId;

        static TouchHost()
        {
            Host.ResetHooks += Reset;
        }

        // Touching the class runs the static constructor, which hooks Reset into Host.Reset().
        internal static void EnsureHooked() { }

        public static bool IsTouching { get { return current != null; } }

        public static void Press(GameObject target, Vector2 screenPos)
        {
            if (target == null) throw new ArgumentNullException("target");
            if (current != null) throw new InvalidOperationException("A touch is already down: call TouchHost.Release() first.");
            current = new TouchPoint(nextId++, screenPos);
            Input.mousePosition = screenPos;
            gestures.Clear();
            for (Transform t = target.transform; t != null; t = t.parent)
                gestures.AddRange(t.GetComponents<Gesture>());
            foreach (Gesture g in gestures.ToArray())
                if (g.ReceivesTouches) g.TouchBegan(current);
        }

        public static void Move(Vector2 screenPos)
        {
            if (current == null) return;
            Vector2 from = current.Position;
            if (from.x == screenPos.x && from.y == screenPos.y) return;
            current.PreviousPosition = from;
            current.Position = screenPos;
            Input.mousePosition = screenPos;

            Vector3 worldFrom = ToWorld(from), worldTo = ToWorld(screenPos);
            Vector3 worldDelta = worldTo - worldFrom;
            foreach (Gesture g in gestures.ToArray())
            {
                if (!g.ReceivesTouches || !g.HasTouch(current)) continue;
                Transform parent = g.transform.parent;
                Vector3 localDelta = parent == null ? worldDelta
                    : parent.InverseTransformPoint(worldTo) - parent.InverseTransformPoint(worldFrom);
                g.TouchMoved(current, worldDelta, localDelta);
            }
        }

        public static void Release(Vector2 screenPos)
        {
            Move(screenPos);
            Release();
        }

        public static void Release()
        {
            if (current == null) return;
            Gesture[] list = gestures.ToArray();
            foreach (Gesture g in list)
                if (g.ReceivesTouches && g.HasTouch(current)) g.TouchEnded(current);
            foreach (Gesture g in list)
                if (g != null) g.ResetGesture(false);
            current = null;
            gestures.Clear();
        }

        public static void Reset()
        {
            foreach (Gesture g in gestures)
                if (g != null) g.ResetGesture(true);
            gestures.Clear();
            current = null;
            nextId = 0;
            TouchManager.ResetInstance();
        }

        private static Vector3 ToWorld(Vector2 screenPos)
        {
            Camera cam = Camera.main;
            Vector3 p = new Vector3(screenPos.x, screenPos.y, 0);
            return cam == null ? p : cam.ScreenToWorldPoint(p);
        }
    }
}
