// Small replacement for the TouchScript library (not its code): only what the game's scripts call.
// src/Drag_Ball.cs imports these TouchScript namespaces without using anything from them; a namespace
// only exists in a referenced assembly if it holds a type, hence one empty placeholder in each.
namespace TouchScript.Gestures.Transform
{
    internal static class NamespacePlaceholder { }
}

namespace TouchScript.Examples.GestureOperation
{
    internal static class NamespacePlaceholder { }
}

namespace TouchScript.Examples.CameraControl
{
    internal static class NamespacePlaceholder { }
}
