// Stand-in for the Unity engine's UI controls, with only the members that this project's scripts,
// its example host and its tests call. Nothing is drawn.
namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		public float value;
	}

	public class Text : MonoBehaviour
	{
		public string text;
	}
}
