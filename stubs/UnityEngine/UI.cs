// Stand-in for the Unity engine's UI components: only the members the scripts call.
using System;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		float fill;

		// Clamped to 0..1 as the engine does.
		public float fillAmount { get => fill; set => fill = Math.Clamp (value, 0, 1); }
	}

	public class RawImage : Behaviour {
		public Texture texture;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}
}
