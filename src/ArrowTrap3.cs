/*
 * Swings this object between two Z angles and fires arrows on a timer. Awake builds rotationA and
 * rotationB from rotateMin and rotateMax, then starts two Invoke chains that each reschedule
 * themselves. ChangeTurnTarget swaps the target every repeatTime seconds while Update turns toward
 * it, and ShotArrow spawns and pushes an arrow at arrowSpawner. The debug button fires one at
 * once.
 */
using UnityEngine;

public class ArrowTrap3 : MonoBehaviour
{
public float moveSpeed = 1f;

private Animator anim;

public Rigidbody2D arrowPF;
public Transform arrowSpawner;
public float shotTimer = 3f;

public float turnSpeed = 1f;
public bool turning = true;

 Quaternion rotationA = Quaternion.identity;
 Quaternion rotationB = Quaternion.identity;
 Quaternion targetRotation;
 public float repeatTime = 3f;
 
bool isTurning;


 public bool _debug;

 public float rotateMin;
 public float rotateMax;

    void Awake()
    {
        rotationA.eulerAngles = new Vector3(0, 0, rotateMin);
        rotationB.eulerAngles = new Vector3(0, 0, rotateMax);
        targetRotation = rotationA;
        Invoke("ChangeTurnTarget", repeatTime);

        // The first shot waits twice shotTimer: 6 s with the default 3.
        Invoke("ShotArrow", shotTimer * 2f);
    }
         
    void Update () 
    {
        Turning();           
    }
    
    void Turning()
    {
        
        if ( turning )
        {
            // The step is capped at turnSpeed degrees per second, and RotateTowards stops exactly
            // on the target instead of overshooting.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, Time.deltaTime * turnSpeed);
        }       
        
    }
    
    void ChangeTurnTarget()
    {
        if ( targetRotation == rotationA )
        {
            targetRotation = rotationB;
        }
        else
        {
            targetRotation = rotationA;
        }
        
        Invoke("ChangeTurnTarget", repeatTime);
    }
    
    void Animating()
    {
      if ( transform.rotation == targetRotation)
      {
        isTurning = false;
      }
      else
      {        
        isTurning = true;
      }
      
      anim.SetBool("isLaserTurning", isTurning);
    }
    
    
    public void ShotArrow()
    {
        Rigidbody2D arrow= Instantiate(arrowPF, arrowSpawner.position, arrowSpawner.rotation); 
        arrow.transform.parent = arrowSpawner.transform;
    
        
        arrow.AddForce(arrowSpawner.up * -moveSpeed);
        arrow.transform.parent = null;
        // The next shot gets up to 0.1 s of jitter either way, so shotTimer 3 gives gaps of 2.9 to
        // 3.1 s.
        Invoke("ShotArrow", shotTimer + Random.Range(-0.1f, 0.1f));
    } 


    void OnGUI()
    {
        if (_debug)
        {
        if (GUI.Button(new Rect(100, 10, 100, 20), "ShotArrow"))
        {
            print("AhotArrow3");
            // The press restarts the chain instead of starting a second one beside it.
            CancelInvoke("ShotArrow");
            ShotArrow();
        }   

        }

    }

}
