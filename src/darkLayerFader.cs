using UnityEngine;

/// <summary>
/// On a dark layer: FadeDarkLayer (sent by evilTobyTurnBackTrigger) fades the sprite's alpha to 0
/// at fadeSpeed per second.
/// </summary>
public class darkLayerFader : MonoBehaviour {

	public float fadeSpeed = 1;
	SpriteRenderer sprRend;
	bool isFading;

	void Awake () {
		sprRend = GetComponent<SpriteRenderer> ();
	}

	void Update () {
		if (isFading) {
			Color col = sprRend.color;
			col.a = Mathf.MoveTowards (col.a, 0, Time.deltaTime * fadeSpeed);
			sprRend.color = col;
		}
	}

	void FadeDarkLayer () {
		isFading = true;
	}
}
