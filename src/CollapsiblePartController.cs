/*
 * Makes a part shake when the object named "toby" enters its trigger, then after delay seconds
 * hands it to physics so it falls; StopFalling freezes it again.
 */
using UnityEngine;

public class CollapsiblePartController : MonoBehaviour
{ 
 
 public bool shake;
 public bool fall;

 public float moveSpeed = 5.0f; 
 private Vector2 originalPosition;
 private Vector2 targetPosition;


 public float shakePower = 0.5f;
 
 public float delay = 1;
 
 void Awake()
 {
  originalPosition = transform.localPosition;
  targetPosition = originalPosition;
 }

  void Update ()
 {
  if (shake)
  {
   // Each frame the part eases toward a random point within shakePower of its start, and then a
   // new point is picked, which gives a jitter around the original position.
   transform.localPosition = Vector2.Lerp(transform.localPosition, targetPosition, Time.deltaTime * moveSpeed);
   
   targetPosition.x = originalPosition.x + (Random.Range(-shakePower, shakePower));
   targetPosition.y = originalPosition.y + (Random.Range(-shakePower, shakePower));
  }
 } 

  void OnTriggerEnter2D (Collider2D other) 
 {
  if (other.name == "toby" && !shake)  
  {  Shake(); }
 }
 
 public void Shake()  {shake = true;  Invoke("Fall", delay); }
 public void Fall()  
 {  
 	shake = false;
 	fall = true;  
 	GetComponent<Rigidbody2D>().isKinematic = false; 
 }
 
 public void StopFalling() 
 {
 	shake = false;
 	fall = false;
 	GetComponent<Rigidbody2D>().isKinematic = true;
 } 
 
}
