// Stand-in for Unity's UI (UnityEngine.UI): the widgets hold their values; nothing is drawn. Not
// Unity's code.
namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}

	public class Slider : Component {
		public float value;
		public float minValue;
		public float maxValue = 1;
	}

	public class Button : Component {
	}

	public class Image : Component {
		public Sprite sprite;
	}
}
