// Stand-in for Unity's UI (UnityEngine.UI): nothing is drawn; a Text keeps what it was asked to show.
namespace UnityEngine.UI;

public class Text : Component
{
	public string text;
	public float alpha = 1;

	public RectTransform rectTransform => (RectTransform)transform;

	public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => this.alpha = alpha;
}
