/*
 * Breaks a platform in stages. A stage counts when the object named "toby" lands on this trigger
 * hard enough, or when the object named "beranidlo" pushes into it fast enough. Each qualifying
 * hit plays a sound and optional dust and lowers platformHealth. At zero the platform sends the
 * configured messages, may shake the camera, drops its pieces under physics, hides two helper
 * objects after 0.9 s and destroys itself after 1 s.
 */
using UnityEngine;

public class BrokenPlatfJumpForceChecker : MonoBehaviour
{

  public GameObject[] platformPieces;

  public int platformHealth = 3;

  public GameObject[] objects;
 
  public string[] messages;

  GameObject _MainAudioPlayer;

  public bool playHitParticle;
  public GameObject dustParticlePF;
  public Transform particlePosition;

  public GameObject invisibleCircle1;
  public GameObject invisibleCircle2;
  
  private CameraEarthquake cameraShaker;
  
  public bool camShake;
  public float camShakeDelay;
  public float camShakeStrength;
  public float camShakeDrag;
  

    void Start()
    {
     _MainAudioPlayer = GameObject.Find("_MainAudioPlayer");
     cameraShaker = Camera.main.GetComponent<CameraEarthquake>();
    }


    void Update()
    {

    }
    
    void OnTriggerEnter2D(Collider2D other)
    {
     if(other.name == "toby") // jumping
     {
      float jumpPower =  other.GetComponent<Rigidbody2D>().velocity.y;      
      // Only a downward speed above 3.2 counts; a gentle step at velocity.y -1 does nothing.
      if ( jumpPower < -3.2f) // falling velocity
      {
       BreakPlatform();
      }
     }
     else if ( other.name == "beranidlo") // beranidlo
     {
      float boxVelocity =  other.GetComponent<Rigidbody2D>().velocity.x;
      print(boxVelocity);
      // Only motion toward positive X faster than 0.5 counts as a push.
      if ( boxVelocity > 0.5f) // pushing
      {
       BreakPlatform();
      }
     } 
    }
    
    void BreakPlatform()
    {
      if (_MainAudioPlayer != null)
      {
       _MainAudioPlayer.GetComponent<MainAudioPlayer>().PlaySound(1);
      }
    
      if (playHitParticle)
      {
       Instantiate(dustParticlePF, particlePosition.position, Quaternion.identity);
      }
    
      platformHealth -= 1;
      
      // With the default health of 3 the third qualifying hit breaks it; later hits take health
      // below zero, so the break does not repeat.
      if (platformHealth == 0)
      {
       
       if (_MainAudioPlayer != null)
       {
        _MainAudioPlayer.GetComponent<MainAudioPlayer>().PlaySound(0);
       }
       
       // Messages go out in pairs, with objects[i] receiving messages[i]; if the array lengths
       // differ, none are sent.
       if (objects.Length > 0 && objects.Length == messages.Length)
       {
        for ( int i = 0; i < objects.Length; i++)
        {
         objects[i].SendMessage(messages[i]);
        }
       }

       if (camShake)
       {
        cameraShaker.ShakeCam(camShakeDelay, camShakeStrength, camShakeDrag);
       }

        print(" opravit camera shake !!! ");
       
       foreach ( GameObject platformP in platformPieces)
       {  
        platformP.GetComponent<Rigidbody2D>().isKinematic = false;
        platformP.layer = 12;
       }
       
       Invoke("DestroyInvisibleCircles", 0.9f);
       Destroy(gameObject, 1);
      }
    }
    
    void DestroyInvisibleCircles()
    { if (invisibleCircle1 != null){invisibleCircle1.SetActive(false);} if (invisibleCircle2 != null){invisibleCircle2.SetActive(false);} }
}
