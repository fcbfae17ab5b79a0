/*
 * Sets this AudioSource's volume each frame from its distance to the object named "toby".
 */
using UnityEngine;

public class AudioVolumeDistanceControll : MonoBehaviour
{
 
 private GameObject toby;
 public float addDistance;
 public float maxVolume = 0.3f;


   void Start ()
   {
    toby = GameObject.Find("toby");
    SetVolume();
   }

   void Update ()
   {
   
    SetVolume();
   
   }
   
   void SetVolume()
   {
    float distance = Vector2.Distance(toby.transform.position, transform.position);
    // Volume reaches zero at 15 + addDistance units; addDistance 5 at distance 10 gives 0.5, which
    // the clamp then lowers to maxVolume.
    GetComponent<AudioSource>().volume = Mathf.Clamp(1 - (distance / (15 + addDistance)) , 0, maxVolume);
   
    if (distance < 1.5f){GetComponent<AudioSource>().volume = maxVolume;}
   
   }

}
