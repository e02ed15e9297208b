// Stand-in for Unity's UI module (not Unity's code): only the Button that the game greys out.
namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour { public bool interactable = true; }
	public class Button : Selectable { }
}
