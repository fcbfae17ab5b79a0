/*
 * Counts PullLever calls made while lanoKybl1 is non-kinematic. Once the count reaches
 * numberOfPullsNeeded, it starts mainLano's descent a second later. Each pull also plays a sound
 * and the water particles, and bobs lano 0.1 units down and back.
 */
using UnityEngine;

public class L04_nadrzController : MonoBehaviour {
	public float lanoSpeed = 1;
	public int numberOfPullsNeeded = 5;
	
	public Transform lano;
	public L04_kyblLanoController mainLano;
	public ParticleSystem waterParticle;
	public int pullsNumber;
	public Rigidbody2D lanoKybl1;
	public bool isKybleReady;
	
	Vector2 lanoPosA, lanoPosB, lanoTargetPos;
	
	void Awake(){
		lanoPosA = lano.localPosition;
		lanoPosB = new Vector2(lanoPosA.x, lanoPosA.y - 0.1f);
		lanoTargetPos = lanoPosA;
	}
	
	void Update(){
		lano.localPosition = Vector2.MoveTowards(lano.localPosition, lanoTargetPos, Time.deltaTime * lanoSpeed);
	
		isKybleReady = !lanoKybl1.isKinematic;
	}
	
	void ChangeLanoTarget(){
		if(lanoTargetPos == lanoPosA){
			lanoTargetPos = lanoPosB;
		}else{
			lanoTargetPos = lanoPosA;
		}
	}
	
	public void PullLever(){
		GetComponent<AudioSource> ().Play ();
		ChangeLanoTarget();
		// The first toggle sends lano toward lanoPosB and this delayed one returns it.
		Invoke("ChangeLanoTarget", 1);
		waterParticle.Play ();
		
		// With the default 5, the fifth counted pull and every later one each schedule another
		// SpustitLano.
		if(isKybleReady){
			pullsNumber += 1;
			
			if(pullsNumber >= numberOfPullsNeeded){
				print ("spustit kybl");
				Invoke("InvokedSpustitLano", 1);
			}
		}
	}

	void InvokedSpustitLano(){
		mainLano.SpustitLano ();
	}
}
