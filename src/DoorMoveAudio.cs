/*
 * Plays this object's sound and stops it 13 seconds later.
 */
using UnityEngine;

public class DoorMoveAudio : MonoBehaviour
{
 public void PlaySound()
 {
  GetComponent<AudioSource>().Play();  
  Invoke("StopSound", 13f);
 }

 public void StopSound()
 {
  GetComponent<AudioSource>().Stop();
 }
  
}
