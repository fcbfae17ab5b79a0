/*
 * Spawns cog_PF at spawnPosition through the trigger flag or SpawnCog, and on a repeating timer.
 */
using UnityEngine;

public class CogSpawnController : MonoBehaviour
{
 public Transform spawnPosition;
 public Transform cog_PF;

 public bool trigger;

 public bool automaticSpawning = true;
 public float spawnDelay = 5f;
 
 private float timer = 5f;

 void Update ()
 {
  if (trigger)
  {
   trigger = false;
   SpawnCog();
  }

  // The timer runs only when spawnDelay exceeds 2 s; the first cog comes at 5 s, then one every
  // spawnDelay seconds.
  if (automaticSpawning && spawnDelay > 2f)
  {   
   timer -= Time.deltaTime;
   if (timer < 0f)
   {
    timer = spawnDelay;
    SpawnCog();
   }
  }
 } 
 
 public void SpawnCog()
 {
  if (GetComponent<AudioSource>() != null)
  {GetComponent<AudioSource>().Play();}
  
  Instantiate(cog_PF, spawnPosition.position, Quaternion.identity); 
 }
 
}
