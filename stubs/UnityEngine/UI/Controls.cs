// Stands in for UnityEngine.UI's controls: Button (onClick), Toggle (isOn), Slider and Scrollbar (value).
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		// A copy gets its own listener list (starting with the original's listeners).
		protected internal override void OnCloned()
		{
			base.OnCloned();
			onClick = (ButtonClickedEvent)onClick.Copy();
		}
	}

	public class Toggle : MonoBehaviour
	{
		public bool isOn;
	}

	// Value kept in the default range 0..1.
	public class Slider : MonoBehaviour
	{
		private float val;
		public float value { get { return val; } set { val = Mathf.Clamp01(value); } }
	}

	public class Scrollbar : MonoBehaviour
	{
		private float val;
		public float value { get { return val; } set { val = Mathf.Clamp01(value); } }
	}
}
