using UnityEngine;

/// <summary>
/// Screen fade on _GM. alpha is the cover's opacity, 0 clear to 1 black; BeginFade (or the
/// "BeginFade" message with an int) sets the direction and speed.
/// </summary>
public class Fading : MonoBehaviour {

	public SpriteRenderer cover;
	public float fadeSpeed = 0.8f;
	public float alpha = 0;
	int fadeDir = 0;

	/// <summary>
	/// A positive direction darkens, a negative one clears, at |direction| * fadeSpeed per second.
	/// </summary>
	public void BeginFade (int direction) {
		fadeDir = direction;
	}

	void Update () {
		alpha = Mathf.Clamp (alpha + fadeDir * fadeSpeed * Time.deltaTime, 0, 1);
		Color col = cover.color;
		col.a = alpha;
		cover.color = col;
	}
}
