/*
 * Repeats a randomised camera shake and dust burst indefinitely. Start schedules the first Shake
 * after delayBetweenShakesMin. Each Shake jitters the shake settings, triggers the camera's
 * CameraEarthquake and the particles, then reschedules itself after a random wait between the min
 * and max delays.
 */
using UnityEngine;

public class TimedCamShakeDust : MonoBehaviour {

    private CameraEarthquake cameraShaker;

    public bool camShake;
    public float camShakeDelay;
    public float camShakeStrength;
    public float camShakeDrag;

    [Space(10)]
    public float delayBetweenShakesMin;
    public float delayBetweenShakesMax;

    [Space(10)]
    public ParticleSystem dustParticles;

    private float nextDelay,
    randCamShakeDelay,
    randCamShakeStrength,
    randCamShakeDrag;

    void Awake()
    {
        nextDelay = delayBetweenShakesMin;
        cameraShaker = Camera.main.GetComponent<CameraEarthquake>();
    }

	void Start () {
        Invoke("Shake", delayBetweenShakesMin);
	}

    private void Shake()
    {
        // Delay is jittered by ±1, strength by ±0.02 and drag by ±0.001. Negative results become
        // 0, except drag, which is floored at 0.0005: for example, 0.0004 can land at -0.0006 and
        // becomes 0.0005.
        randCamShakeDelay = Random.Range(camShakeDelay - 1, camShakeDelay + 1);
        if (randCamShakeDelay < 0) randCamShakeDelay = 0;

        randCamShakeStrength = Random.Range(camShakeStrength - 0.02f, camShakeStrength + 0.02f);
        if (randCamShakeStrength < 0) randCamShakeStrength = 0;

        randCamShakeDrag = Random.Range(camShakeDrag - 0.0010f, camShakeDrag + 0.0010f);
        if (randCamShakeDrag <= 0) randCamShakeDrag = 0.0005f;

        if(camShake)
        cameraShaker.ShakeCam(randCamShakeDelay, randCamShakeStrength, randCamShakeDrag);
        if (dustParticles != null)
        dustParticles.Play();

        nextDelay = Random.Range(delayBetweenShakesMin, delayBetweenShakesMax);
        Invoke("Shake", nextDelay);
    }
}
