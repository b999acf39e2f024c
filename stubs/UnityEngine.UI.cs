/*
 * Stand-in for Unity's UI (UnityEngine.UI): the fields of the components the scripts set. Nothing
 * is drawn; the host prints the active texts as the screen.
 */
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f);
		public float fillAmount = 1f;
	}

	public class AspectRatioFitter : Behaviour
	{
		public enum AspectMode { FitInParent, EnvelopeParent }
		public float aspectRatio;
		public AspectMode aspectMode;
	}
}
