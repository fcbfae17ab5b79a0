/*
 * Swings a laser turret between the z angles rotateMin and rotateMax. Every repeatTime seconds,
 * ChangeTurnTarget flips the target, and each frame the turret rotates toward it at turnSpeed
 * degrees per second while turning is on. The child animator's isLaserTurning bool stays true
 * until the turret reaches its target.
 */
using UnityEngine;

public class Laser04Controller : MonoBehaviour {

	public float turnSpeed = 1f;
	public Transform laserTurret;
	public float rotateMin;
	public float rotateMax;
	public bool turning = true;
	public float repeatTime = 3f;
	
	Animator anim;
	
	Quaternion targetRotation;
	private Quaternion rotationA = Quaternion.identity;
	private Quaternion rotationB = Quaternion.identity;
	bool isTurning;
	
	void Awake(){
		anim = transform.Find("evilToby_laser").Find("skeleton").GetComponent<Animator>();
		rotationA.eulerAngles = new Vector3(0f,0f,rotateMin);
		rotationB.eulerAngles = new Vector3(0f,0f,rotateMax);
		targetRotation = rotationA;
		Invoke("ChangeTurnTarget",repeatTime);

	}
	
	void Update () {
		Animating();
		Turning();
		
	}
	
	void Turning(){
		if(turning){
			laserTurret.transform.rotation =Quaternion.RotateTowards(laserTurret.transform.rotation, targetRotation, Time.deltaTime*turnSpeed);
		}
	}
	void Treshold(){
		float treshHold = Mathf.Abs(targetRotation.z - laserTurret.transform.rotation.z);
		if(treshHold < 0.005f){
			laserTurret.transform.rotation = targetRotation;
		}
	}
	void Animating(){
		// Quaternion == compares with a small tolerance, so the turret counts as arrived once
		// RotateTowards lands on the target.
		if(laserTurret.transform.rotation == targetRotation){
			isTurning = false;
		}
		else{
			isTurning = true;
		}
		anim.SetBool("isLaserTurning",isTurning);
	}
	
	void ChangeTurnTarget(){
		
	
		if(targetRotation == rotationA){
			targetRotation = rotationB;
			
		}
		else{
			targetRotation = rotationA;
		}
		
			Invoke("ChangeTurnTarget",repeatTime);

	}
	
}
