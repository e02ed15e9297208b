// Small replacement for the TouchScript library (not its code): only what the game's scripts call.
// One touch (finger) as seen by gestures; created and moved by TouchHost.
using UnityEngine;

namespace TouchScript
{
    public class TouchPoint
    {
        public int Id { get; private set; }
        /// <summary>Current screen position in pixels.</summary>
        public Vector2 Position { get; internal set; }
        /// <summary>Screen position before the last move.</summary>
        public Vector2 PreviousPosition { get; internal set; }

        internal TouchPoint(int id, Vector2 position)
        {
            Id = id;
            Position = position;
            PreviousPosition = position;
        }
    }
}
