// Stand-in for Unity's UI (not Unity's code): the text and image that the game's scripts call.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour {
		public Color color = Color.white;
	}
}
