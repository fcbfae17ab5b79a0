/*
 * Fades the alpha of shadow's sprite material toward 0 while toby is inside this trigger and back
 * toward 1 after it leaves. Each direction change starts 0.5 s after the enter or exit. Update
 * eases actualAlphaValue toward alphaValue every frame.
 */
using UnityEngine;

public class L08_pitShadowFade : MonoBehaviour {

    /// <summary>
    /// This holds the material's starting colour, so only alpha is changed when the colour is
    /// written back.
    /// </summary>
    Color tempColor;

    public GameObject shadow;

    float alphaValue = 1.0f;
    public float actualAlphaValue = 1.0f;
    public float fadeSpeed = 3.0f;

    void Start()
    {
        tempColor = shadow.GetComponent<SpriteRenderer>().material.color;
    }

	// Update is called once per frame
	void Update ()
    {
        FadeShadows();
	}

    void FadeShadows()
    {
        // The result is an exponential approach. At 60 fps with fadeSpeed 3, each frame closes
        // about 5% of the remaining gap.
        actualAlphaValue = Mathf.Lerp(actualAlphaValue, alphaValue, Time.deltaTime * fadeSpeed);
        tempColor.a = actualAlphaValue;
        shadow.GetComponent<SpriteRenderer>().material.color = tempColor;
    }

    void ChangeAlphaFade01()
    {
        alphaValue = 1.0f;
    }

    void ChangeAlphaFade00()
    {
        alphaValue = 0.0f;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "toby")
        {
            // Cancelling the pending opposite change means that a quick exit followed by an enter
            // within 0.5 s ends faded out rather than back at full alpha.
            CancelInvoke("ChangeAlphaFade01");
            Invoke("ChangeAlphaFade00", 0.5f);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == "toby")
        {
            CancelInvoke("ChangeAlphaFade00");
            Invoke("ChangeAlphaFade01", 0.5f);
        }
    }
}
