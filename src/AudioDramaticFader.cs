/*
 * Crossfades from background music to a dramatic track when the object named "toby" enters this
 * trigger, then fades back. Entry sets activated, so Update moves both volumes toward targets
 * picked by isPlayingDramatic. After delayReturn seconds FadeToMusic swaps the targets and drops
 * the speed to a fifth, and ten seconds after that ActivatedFalse stops the per-frame changes. A
 * camera shake can also start on entry.
 */
using UnityEngine;

public class AudioDramaticFader : MonoBehaviour 
{
    public AudioSource musicAudio;
    public AudioSource dramaticAudio;

    public float delayReturn;    
    public float targetDramaticVolume;
    public float fadeSpeed;
    

    private float originalMusicVolume;
    private bool isPlayingDramatic;
    private bool isTriggerredAlready;
    private bool activated;

    private float fadeSpeedMultiplyer = 1f;

    public bool triggerOnlyOnce = true;

    private CameraEarthquake cameraShaker;

    public bool camShake;
    public float camShakeDelay;
    public float camShakeStrength;
    public float camShakeDrag;
    

    void Awake()
    { 
      // The load-time music volume is the level the fade returns to.
      originalMusicVolume = musicAudio.volume;
      cameraShaker = Camera.main.GetComponent<CameraEarthquake>();
    }

    void Update()
    {
      if (activated)
      {
       AdjustDramaticVolume();    
       AdjustMusicVolume();
      }    
    }

    void OnTriggerEnter2D (Collider2D other)
    {
        print(other.name);
      if (isTriggerredAlready && triggerOnlyOnce || other.name != "toby") {return;} 
      
      // Cancelling pending calls lets a repeat entry restart the timeline instead of an earlier
      // fade-back cutting it short.
      CancelInvoke("FadeToMusic");
      CancelInvoke("ActivatedFalse");
      activated = true;
      isTriggerredAlready = true;
      FadeToDramatic();
      Invoke("FadeToMusic", delayReturn);
      Invoke("ActivatedFalse", delayReturn +10);
      
      if (camShake && cameraShaker != null)
      {
       cameraShaker.ShakeCam(camShakeDelay, camShakeStrength, camShakeDrag);
      }
      
    }

    void AdjustMusicVolume()
    {
      float music = musicAudio.volume;
      float targetVolume;
      if (isPlayingDramatic) {targetVolume = 0f;} else {targetVolume = originalMusicVolume;}
      // With fadeSpeed 1 the volume moves by 1.0 per second going in and 0.2 per second going
      // back.
      music = Mathf.MoveTowards(music, targetVolume, Time.deltaTime * fadeSpeed * fadeSpeedMultiplyer);

      musicAudio.volume = music;
    }
  
    void AdjustDramaticVolume()
    {
      float dramatic = dramaticAudio.volume;
      float targetVolume;
      if (isPlayingDramatic) {targetVolume = targetDramaticVolume;} else {targetVolume = 0f;}
      dramatic = Mathf.MoveTowards(dramatic, targetVolume, Time.deltaTime * fadeSpeed * fadeSpeedMultiplyer);

      dramaticAudio.volume = dramatic;
    }

    void FadeToDramatic()
    {
        fadeSpeedMultiplyer = 1f;
      // Stopping first makes Play restart the clip from its beginning.
      dramaticAudio.Stop();
      isPlayingDramatic = true;
      dramaticAudio.Play();
    }

    void FadeToMusic()
    {
      isPlayingDramatic = false;
      fadeSpeedMultiplyer = 0.2f;
    }

    void ActivatedFalse()
    {
      activated = false;
    } 

}
