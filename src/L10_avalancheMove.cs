/*
 * Moves this object right at speed units per second once runAvalanche is set. It starts by itself
 * on the first frame in which gate reports isGateOpen as false. RunAvalanche also plays this
 * object's AudioSource.
 */
using UnityEngine;

public class L10_avalancheMove : MonoBehaviour {

    public L04_gateOpen gate;

    public bool runAvalanche;

    public float speed = 1;


	void Update () {
		// The !runAvalanche check makes this automatic start happen only once, even though the
		// gate stays closed.
		if (!runAvalanche && !gate.isGateOpen) {
            RunAvalanche();
        }

        if (runAvalanche){ 
            transform.Translate(Vector3.right * speed * Time.deltaTime);
        }
	}

    public void RunAvalanche() {
        print("opravit camera shake !!!");
        runAvalanche = true;
        GetComponent<AudioSource>().Play();
    }
}
