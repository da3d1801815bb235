// Stand-in for Unity's engine (UnityEngine.UI): only what the game's scripts call, enough for them to run.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		string value = "";
		public Font font;

		public string text
		{
			get { return value; }
			set { this.value = value ?? ""; }
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
	}

	public class InputField : Selectable
	{
		string value = "";
		public bool readOnly;
		public Graphic placeholder;

		public string text
		{
			get { return value; }
			set { this.value = value ?? ""; }
		}
	}
}
