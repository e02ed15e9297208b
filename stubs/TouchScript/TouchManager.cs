// Small replacement for the TouchScript library (not its code): only what the game's scripts call.
// TouchManager singleton holding the list of touch layers, and the layer components.
// Layers are only bookkeeping here: TouchHost sends touches to an explicit target object.
using System.Collections.Generic;
using UnityEngine;
using TouchScript.Layers;

namespace TouchScript
{
    public sealed class TouchManager
    {
        private static TouchManager instance;
        private readonly List<TouchLayer> layers = new List<TouchLayer>();

        private TouchManager() { }

        public static TouchManager Instance
        {
            get
            {
                if (instance == null) { TouchHost.EnsureHooked(); instance = new TouchManager(); }
                return instance;
            }
        }

        /// <summary>Registered layers in order (read-only view). Layers do not register themselves.</summary>
        public IList<TouchLayer> Layers
        {
            get { return layers.AsReadOnly(); }
        }

        /// <summary>Appends the layer; false for null (or destroyed) or already registered.</summary>
        public bool AddLayer(TouchLayer layer)
        {
            if (layer == null || layers.Contains(layer)) return false;
            layers.Add(layer);
            return true;
        }

        /// <summary>Removes the layer; false if it was not registered.</summary>
        public bool RemoveLayer(TouchLayer layer)
        {
            if ((object)layer == null) return false;
            return layers.Remove(layer);
        }

        internal static void ResetInstance()
        {
            instance = null;
        }
    }
}

namespace TouchScript.Layers
{
    public class TouchLayer : MonoBehaviour
    {
    }

    public class CameraLayer2D : TouchLayer
    {
    }
}
