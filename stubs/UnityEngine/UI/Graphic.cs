// Stands in for UnityEngine.UI's drawn elements: Graphic, Image and Text (state only; nothing is drawn).
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : MonoBehaviour
	{
		public virtual Color color { get; set; } = Color.white;

		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Image : Graphic
	{
		public Sprite sprite;

		private float fill = 1f;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }

		// Sizes the element to the sprite's own pixel size.
		public void SetNativeSize()
		{
			if (sprite == null) return;
			rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}

	public class Text : Graphic
	{
		public string text = "";
	}
}
