/*
 * When a collider tagged colliderTag enters, plays this object's sound and, 0.2 s later, starts a
 * camera shake with the configured delay, strength and drag.
 */
using UnityEngine;

public class CamShakeTrigger : MonoBehaviour { public string colliderTag; private CameraEarthquake cameraShaker; public float camShakeDelay; public float camShakeStrength; public float camShakeDrag;

    void Awake()
    {
        cameraShaker = Camera.main.GetComponent<CameraEarthquake>();
    }

	void OnTriggerEnter2D (Collider2D other) 
    {
     if (other.gameObject.CompareTag(colliderTag))
     {
         GetComponent<AudioSource>().Play();
      Invoke("CamShake", 0.2f);
     }
	}

    void CamShake()
    {
        cameraShaker.ShakeCam(camShakeDelay, camShakeStrength, camShakeDrag);
    }

}
