// Stand-in for the Unity engine's UI module (no rendering), written for this game's scripts: a text label and a
// text input field that hold their text.
namespace UnityEngine.UI
{
	/// <summary>A UI text label.</summary>
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	/// <summary>A UI text input field; the host types into text.</summary>
	public class InputField : MonoBehaviour
	{
		public string text = "";
		public int caretPosition;
	}
}
