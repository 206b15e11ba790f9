// Stand-in for Unity's UI (UnityEngine.UI): the text and the slider that the scripts write.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Slider : Behaviour {
		public float value;
	}
}
