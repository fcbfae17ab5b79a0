/*
 * Runs an avalanche that slides right at avalancheSpeed units per second while runAvalanche is
 * set. It shakes the main camera's CameraEarthquake when it starts and again when it stops.
 * RunAvalanche starts it at once, or runAvalTrigger can be set to start it on the next Update.
 * StopAvalanche and MoveAvalBackToPosX each act 1.5 s after they are called.
 */
using UnityEngine;

public class L10_avalancheMover02 : MonoBehaviour {

    public bool runAvalTrigger;
    public bool runAvalanche;
    int moveTox;

    CameraEarthquake cameraShaker;
    public bool camShake;
    public float camShakeDelay;
    public float camShakeStrength;
    public float camShakeDrag;

    public float avalancheSpeed = 1;

    private void Awake()
    {
        // A camera tagged MainCamera with a CameraEarthquake component must exist at Awake.
        // Otherwise cameraShaker stays unset and RunAvalanche fails.
        cameraShaker = Camera.main.GetComponent<CameraEarthquake>();
    }

    void Update()
    {
        if (runAvalTrigger) {
            // The flag is cleared before the start so the avalanche is started only once per set.
            runAvalTrigger = false;
            RunAvalanche();
        }

        if (runAvalanche){ 
            transform.Translate(Vector2.right * avalancheSpeed * Time.deltaTime);
        }
	}

    public void RunAvalanche() {
        cameraShaker.ShakeCam(camShakeDelay, camShakeStrength, camShakeDrag);
        print("opravit camera shake !!!");
        runAvalanche = true;
        GetComponent<AudioSource>().Play();
    }

    public void StopAvalanche() {
        // The stop trigger checks IsInvoking("InvokedStop") to ignore repeats, so this method name
        // must stay in step with that string.
        Invoke("InvokedStop", 1.5f);
    }

    public void MoveAvalBackToPosX(int x)
    {
        // The target x is an int, so the avalanche is placed on a whole-unit x. Its y is kept.
        moveTox = x;
        Invoke("InvokedMove", 1.5f);
    }

	void InvokedStop () {
        cameraShaker.ShakeCam(1, 0.05f, 0.01f);
        runAvalanche = false;
		GetComponent<AudioSource>().Stop();
    }

    void InvokedMove () {
        transform.position = new Vector2(moveTox, transform.position.y);
    }
}
