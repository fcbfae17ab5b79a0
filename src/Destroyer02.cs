/*
 * Handles the player dying on this trigger. When the object named "toby" enters, it adds to a
 * persistent death count, plays sounds, may shake the camera and sends configured messages. It
 * also starts either a respawn at the spawner or a scene reload, as respawnNOrestart chooses. Both
 * paths are timed Invoke chains that slow time to half and fade through the Fading component on
 * "_GM". isDying and the player's isDeath flag stop one death being handled twice. When a
 * "mole_body" enters, its parent is hidden and the CarnivoreAnimator starts.
 */
using UnityEngine;

public class Destroyer02 : MonoBehaviour
{  public string[] messagesToSend;  public GameObject[] objectsToSendMessage;
 public float[] values;  public GameObject spawner;  public Animator CarnivoreAnimator;  public GameObject toby;
 public bool playSawSound;  public AudioClip sawSound;

 private Animator anim;  private GameObject _GM;  private GameObject _MainAudioPlayer;  private bool isDying;
 private CameraEarthquake cameraShaker;  public bool camShake;  public float camShakeDelay;  public float camShakeStrength;  public float camShakeDrag;
 private bool isDeath;  public bool respawnNOrestart = true;  public float respawnDelay = 1.5f;    private float originalTimeScale;
    
    // gamecenter
    private GamecenterController gamecenterController;

  void Awake()
  {
  // Saved so Restart and MoveTobyToRespawn can undo the half-speed slow motion.
  originalTimeScale = Time.timeScale;
  if (toby == null) {toby = GameObject.Find("toby");}
  // toby needs a child named "skeleton" with an Animator; the death and respawn triggers go there.
  anim = toby.transform.Find("skeleton").GetComponent<Animator>();
  _GM = GameObject.Find("_GM");
  _MainAudioPlayer = GameObject.Find("_MainAudioPlayer");
  if (spawner == null)
    {
    spawner = GameObject.Find("PlayerSawSpawner");
    if (spawner == null) {spawner = GameObject.Find("spawner");}
    if (spawner == null) {spawner = GameObject.Find("spawner01");}
    if (spawner == null) {print("Cant find spawner -> " + name);}
  }
      cameraShaker = Camera.main.GetComponent<CameraEarthquake>();

    // gamecenter -------------
    if (GameObject.Find("GamecenterController") != null)
    gamecenterController = GameObject.Find("GamecenterController").GetComponent<GamecenterController>();
      

                 
      if ( gamecenterController == null )
      {
          Debug.LogError ("No GamecenterController found!");
      }
  }

  void OnTriggerEnter2D (Collider2D other)
  {
      
      //ORANGE MOLE ----------------------
      if (other.name == "mole_body")
      {
       other.transform.parent.gameObject.SetActive(false);
       if (CarnivoreAnimator != null)
       {
           CarnivoreAnimator.SetBool("isMoleEaten", true);

           CarnivoreAnimator.gameObject.GetComponent<AudioSource>().Play();
       }
      }
  if(toby != null)
  {
   // If the player is already marked dead, this death is skipped.
   isDeath = toby.GetComponent<PlayerControllerTouchLayer>().isDeath;
  }

  if (!isDeath && !isDying)
  {
   if (other.name == "toby")
   {
    // getting death achievement
    int deathCount = PlayerPrefs.GetInt("deaths");
    // PlayerPrefs keeps the total across sessions; GetInt returns 0 while the key is absent.
    deathCount += 1;
    PlayerPrefs.SetInt("deaths", deathCount);
    print("DeathCount: " + deathCount);
    
    // From the 100th death on, every death reports the achievement again on the listed platforms.
    if (deathCount >= 100){
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.tvOS ){
            gamecenterController.ReportAchievement("GAMECENTER_ACHIEVEMENT_ID");
        }
    else if (Application.platform == RuntimePlatform.Android){
            gamecenterController.ReportAchievement("GOOGLEPLAY_ACHIEVEMENT_ID");
    }
}
    
    GetComponent<AudioSource>().Play();
    
    if (playSawSound)
    {
    GetComponent<AudioSource>().PlayOneShot(sawSound);    
    }
    
    if (camShake && cameraShaker != null)
    {
     cameraShaker.ShakeCam(camShakeDelay, camShakeStrength, camShakeDrag);
    }
    
    
    isDying = true;
    // isDying clears half a second after respawnDelay: 2 s with the default 1.5.
    Invoke("IsDyingFalse",respawnDelay + 0.5f);

   if (other.name == "toby" && !respawnNOrestart)
   {
    print("RestartLevel");
    AnimSetTriggerDeath();
    RestartLevel( );
   }
    
   if (other.name == "toby" && respawnNOrestart)
   {
    print("Respawn");
    Respawn();
   }

   if (messagesToSend.Length == objectsToSendMessage.Length && objectsToSendMessage.Length > 0)
   {
    for (int i = 0; i < messagesToSend.Length; i++)
    {   
     // A nonzero values[i] is sent as the message argument; a zero or missing entry sends the
     // message with no argument.
     if (values.Length > i && values[i] != 0)
     {
      objectsToSendMessage[i].SendMessage(messagesToSend[i], values[i]);
     }
     else
     {
      objectsToSendMessage[i].SendMessage(messagesToSend[i]);
     }
    }
   }
  }
  }
  }
  
  void Respawn()
  {
   // With respawnDelay 1.5 the chain fades out at 1.5, moves toby at 1.9, plays the respawn at
   // 2.5, fades in at 3.7 and clears isDeath at 4.5. Invoke counts scaled time, which runs at half
   // speed until the move.
   Time.timeScale = 0.5f;
   toby.GetComponent<PlayerControllerTouchLayer>().isDeath = true;
   AnimSetTriggerDeath();
   Invoke("AnimSetTriggerRespawn", respawnDelay + 1.0f);
   Invoke("FadeOut", respawnDelay);
   Invoke("FadeIn", respawnDelay+ 2.2f);
   Invoke("IsDeadFalse", respawnDelay + 3.0f);
   Invoke("MoveTobyToRespawn", respawnDelay + 0.4f);
  }
  
  void AnimSetTriggerRespawn()
  {
   anim.ResetTrigger("Death");
   anim.SetTrigger("respawn");
  }
  
  void AnimSetTriggerDeath()
  {
   Time.timeScale = 0.5f;
   if (toby == null) {toby = GameObject.Find("toby");}
   if (anim != null) {anim.SetTrigger("Death");}
  }
  
  void RestartLevel()
  {
   if (toby == null) {toby = GameObject.Find("toby");}
   toby.GetComponent<PlayerControllerTouchLayer>().isDeath = true;

   Invoke("FadeOut", respawnDelay);
   // With respawnDelay 1.5 the fade starts at 1.5 and the scene reloads at 2.5.
   Invoke("Restart", respawnDelay + 1f);
  }
   
  void Restart()
  {
   Time.timeScale = originalTimeScale;
   print ("restart");
   Application.LoadLevel(Application.loadedLevelName);
  }
  
  void MoveTobyToRespawn()
  {
   Time.timeScale = originalTimeScale;
   // Only X and Y come from the spawner; toby keeps its own Z.
   toby.transform.position = new Vector3(spawner.transform.position.x, spawner.transform.position.y, toby.transform.position.z);
  }
  
  void IsDyingFalse()
  {isDying = false;}

  void IsDeadFalse()
  {toby.GetComponent<PlayerControllerTouchLayer>().isDeath = false;}

// FADER
  void FadeIn() {_GM.GetComponent<Fading>().BeginFade(-5);}
  void FadeOut() {_GM.GetComponent<Fading>().BeginFade(30);}

}
