/*
 * Slides a door child between two marker positions each frame, with posA counting as closed and
 * posB as open. OpenClose toggles the target, while OpenDoor and CloseDoor set it directly. Each
 * of the three also plays the sound and every particle system, and may shake the camera. Setting
 * the public trigger flag calls OpenClose on the next frame.
 */
using UnityEngine;

public class Door2Controller : MonoBehaviour
{
 public Transform door;
 public Transform posA;
 public Transform posB;
 public float moveSpeed = 1f;
 public bool lerpMove;

 public bool isDoorOpened;
 public bool trigger;

 private Transform targetPos;
 
 private CameraEarthquake cameraShaker;
 public bool camShake;
 public float camShakeDelay;
 public float camShakeStrength;
 public float camShakeDrag;
 

 public ParticleSystem[] particles;
 
 void Awake()
 {
  // Missing references fall back to children named "door", "posA" and "posB".
  if (door == null) 
            {door = transform.Find("door").transform;}
  if (posA == null) 
            {posA = transform.Find("posA");}
  if (posB == null) 
            {posB = transform.Find("posB");}
  // The door starts heading to posA, the closed marker.
  targetPos = posA;
  cameraShaker = Camera.main.GetComponent<CameraEarthquake>();
 }

 void Update()
 {
  if (trigger)
  {
   trigger = false;
   OpenClose();
  }
 
  if (lerpMove) 
  {
   // Lerp covers a fixed fraction of the remaining gap each frame and slows near the end.
   // MoveTowards travels at moveSpeed units per second and stops exactly on the marker.
   door.localPosition = Vector2.Lerp(door.localPosition, targetPos.localPosition, Time.deltaTime * moveSpeed);
  }
  else
  {
   door.localPosition = Vector2.MoveTowards(door.localPosition, targetPos.localPosition, Time.deltaTime * moveSpeed);
  }
 }
    
    void UpdateVariableOpened()
    {
     // isDoorOpened follows the target, not the door's current position, so it flips as soon as
     // the movement starts.
     if (targetPos == posA) {isDoorOpened = false;}
     else{isDoorOpened = true;}
    }
    
 public void OpenClose()
 {
 
  if (GetComponent<AudioSource>() != null)
  {GetComponent<AudioSource>().Play();}
  
  
  if (particles.Length != 0)
  {
   for (int i = 0; i < particles.Length; i++)
   {
    particles[i].Play();
   }
  }
  
  if (targetPos == posA)
       {       
       targetPos = posB;
       }
  else { 
       targetPos = posA; 
       }
       
       UpdateVariableOpened();
 
  if (camShake)
  {
      cameraShaker.ShakeCam(camShakeDelay, camShakeStrength, camShakeDrag);
  }
  
 }
 
 public void OpenDoor()
 {
 
  if (GetComponent<AudioSource>() != null)
  {GetComponent<AudioSource>().Play();} 
 
  if (particles.Length != 0)
  {
   for (int i = 0; i < particles.Length; i++)
   {
    particles[i].Play();
   }
  }
 
  targetPos = posB;
    UpdateVariableOpened();
    
  if (camShake)
  {
      cameraShaker.ShakeCam(camShakeDelay, camShakeStrength, camShakeDrag);
  }
  
 }
 public void CloseDoor()
 {
  if (GetComponent<AudioSource>() != null)
  {GetComponent<AudioSource>().Play();}
  
  if (particles.Length != 0)
  {
   for (int i = 0; i < particles.Length; i++)
   {
    particles[i].Play();
   }
  }
  
  targetPos = posA;
    UpdateVariableOpened();
    
    if (camShake)
  {
      cameraShaker.ShakeCam(camShakeDelay, camShakeStrength, camShakeDrag);
  }
  
 }
}
