// Small replacement for the TouchScript library (not its code): only what the game's scripts call.
// Pan gestures: Transform2DGestureBase (deltas), SimplePanGesture (pan events) and PanGesture.
using System;
using UnityEngine;

namespace TouchScript.Gestures.Simple
{
    /// <summary>Holds the deltas of the last move. Projection settings are stored but not used.</summary>
    public class Transform2DGestureBase : Gesture
    {
        public enum ProjectionType { Camera, Global }

        private ProjectionType projection = ProjectionType.Camera;
        private Vector3 projectionNormal = new Vector3(0, 0, 1);

        public ProjectionType Projection { set { projection = value; } }
        public Vector3 ProjectionNormal { set { projectionNormal = value; } }

        /// <summary>Delta of the last move in world space (zero when idle).</summary>
        public Vector3 WorldDeltaPosition { get; protected set; }
        /// <summary>Delta of the last move in the space of the object's parent (zero when idle).</summary>
        public Vector3 LocalDeltaPosition { get; protected set; }

        internal override void ResetGesture(bool silent)
        {
            WorldDeltaPosition = new Vector3(0, 0, 0);
            LocalDeltaPosition = new Vector3(0, 0, 0);
            base.ResetGesture(silent);
        }
    }

    /// <summary>
    /// Press: Possible. First move: Began, then PanStarted and Panned. Later moves: Changed, then Panned
    /// (StateChanged is raised on every move). Release after a move: Ended, then PanCompleted; then Idle.
    /// MovementThreshold is stored only: any movement counts.
    /// </summary>
    public class SimplePanGesture : Transform2DGestureBase
    {
        private float movementThreshold = 0.5f;

        public float MovementThreshold { set { movementThreshold = value; } }

        public event EventHandler<EventArgs> PanStarted;
        public event EventHandler<EventArgs> Panned;
        public event EventHandler<EventArgs> PanCompleted;

        internal override void TouchBegan(TouchPoint touch)
        {
            base.TouchBegan(touch);
            if (State == GestureState.Idle) setState(GestureState.Possible);
        }

        internal override void TouchMoved(TouchPoint touch, Vector3 worldDelta, Vector3 localDelta)
        {
            WorldDeltaPosition = worldDelta;
            LocalDeltaPosition = localDelta;
            if (State == GestureState.Possible)
            {
                setState(GestureState.Began);
                Raise(PanStarted);
            }
            else
            {
                setState(GestureState.Changed);
            }
            Raise(Panned);
        }

        internal override void TouchEnded(TouchPoint touch)
        {
            if (State != GestureState.Began && State != GestureState.Changed) return;
            setState(GestureState.Ended);
            Raise(PanCompleted);
        }

        private void Raise(EventHandler<EventArgs> handler)
        {
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}

namespace TouchScript.Gestures
{
    public class PanGesture : TouchScript.Gestures.Simple.SimplePanGesture
    {
    }
}
