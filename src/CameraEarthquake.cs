using UnityEngine;

/// <summary>
/// Jitters the camera by strength each frame: first for timer seconds at full strength, then losing
/// drag per frame until strength reaches zero.
/// </summary>
public class CameraEarthquake : MonoBehaviour
{
 
 private float timer;  // this is the actual time, the camera is shaking
 private float strength;  // this is how strong the shaking is
 /// <summary>
 /// Drag is subtracted per frame, not per second, so the fade-out time depends on frame rate.
 /// </summary>
 private float drag  = 0.0015f;  // every frame, the strength will get lower till it stops the camera

 [Header("Test Shake")]
 public float testTimer;
 public float testStrength;
 public float testDrag;
 public bool AllowTestShake;

 void Update ()
 {
  if (strength > 0) // if the strength is higher then zero, the the transform should be changed
  {  if (timer > 0)  {timer -= Time.deltaTime;}  else {strength -= drag;}  MoveTransform(); }
 }

 void MoveTransform ()
 {
  // Offsets add to the current position rather than a rest position, so the camera drifts and is
  // not returned to where it started.
  float posXR = (transform.position.x + Random.Range(-strength, strength));
  float posYR = (transform.position.y + Random.Range(-strength, strength));

  // Z is forced to -70 every shaking frame whatever the camera's own depth was.
  transform.position = new Vector3(posXR, posYR, -70f);
 }

 void OnGUI()
 {
     if (AllowTestShake)
     {
         if (GUI.Button(new Rect(20, 40, 80, 20), "Shake"))
         {
          ShakeCam(testTimer, testStrength, testDrag);
         }
     }
 }

 /// <summary>
 /// A new call replaces any shake in progress instead of adding to it.
 /// </summary>
 public void ShakeCam (float tim, float str, float dra)
 {
     timer = tim;
     strength = str;
     drag = dra;
 }

}
