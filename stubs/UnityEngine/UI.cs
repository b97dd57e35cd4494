// Stand-in for the Unity engine's UI: an Image whose alpha can cross-fade, and a Text. Nothing is drawn.
using System.Collections;

namespace UnityEngine
{
	public class CanvasRenderer
	{
		private float alpha=1;

		public float GetAlpha()
		{
			return alpha;
		}
		public void SetAlpha(float alpha)
		{
			this.alpha=alpha;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public CanvasRenderer canvasRenderer { get; }=new CanvasRenderer();

		/// <summary>Fades the alpha to the given value over duration seconds; there is no time scale here.</summary>
		public void CrossFadeAlpha(float alpha,float duration,bool ignoreTimeScale)
		{
			StartCoroutine(Fade(alpha,duration));
		}
		IEnumerator Fade(float alpha,float duration)
		{
			float from=canvasRenderer.GetAlpha();
			for(float t=0;t<duration;t+=Time.deltaTime)
			{
				canvasRenderer.SetAlpha(from+(alpha-from)*t/duration);
				yield return null;
			}
			canvasRenderer.SetAlpha(alpha);
		}
	}

	public class Text : MonoBehaviour
	{
		public string text;
	}
}
