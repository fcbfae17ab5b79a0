/*
 * Fades this sprite between half-transparent blue and fully transparent. Each call to Fade flips
 * the target, and Update lerps toward it only while fade is set. A delayed FadeFalse ends the
 * lerp.
 */
using UnityEngine;

public class L10_blueBg : MonoBehaviour {

    SpriteRenderer sprRend;
    public bool isVisible;
    public bool fade;
    Color colBlue;
    Color colInvisible;
    Color colTarget;

    public float fadeSpeed = 1;

    void Awake () {
        sprRend = GetComponent<SpriteRenderer>();

        colBlue = new Color(0.0f, 0.09f, 1.0f, 0.5f);
        // The invisible colour keeps the same RGB as the blue, so the fade changes only alpha,
        // from 0.5 to 0.
        colInvisible = new Color(colBlue.r, colBlue.g, colBlue.b, 0.0f);
        colTarget = colInvisible;
    }
	
	void Update () {
	    if (fade) {
            print(sprRend.color);
            sprRend.color = Color.Lerp(sprRend.color, colTarget, Time.deltaTime * fadeSpeed);
        }
	}

    public void Fade() {
        if (!isVisible) {
            // The lerp runs for 2/fadeSpeed + 1 seconds. With fadeSpeed 1 that is 3 s, and with
            // fadeSpeed 2 it is 2 s.
            Invoke("FadeFalse", 2.0f / fadeSpeed + 1f);
            fade = true;
            isVisible = true;
            colTarget = colBlue;
        } else {
            Invoke("FadeFalse", 2.0f / fadeSpeed + 1f);
            fade = true;
            isVisible = false;
            colTarget = colInvisible;
        }
    }

    void FadeFalse() {
        fade = false;
    }
}
