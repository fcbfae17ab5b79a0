using UnityEngine;

public class L20_HidingPlaces : MonoBehaviour {

	public PlayerControllerTouchLayer playerController;
	SpriteRenderer renderer;
	public float fadeSpeed=2; //visible/hide speed while toby goes/hides

	Color colorA; //visible bg color
	Color colorB; //hide bg color, a= 0.6
	Color targetColor;

	void Awake(){
		renderer = GetComponent<SpriteRenderer>();
		colorA = renderer.color;
		colorB = colorA;
		// Hidden state keeps the original colour at 60% alpha.
		colorB.a = 0.6f;
		targetColor = colorA;
	}


	void Update () {
		// Lerp is exponential easing: each frame closes deltaTime*fadeSpeed of the remaining gap,
		// so at 2 it gets about 86% of the way in one second.
		renderer.color = Color.Lerp(renderer.color, targetColor, Time.deltaTime * fadeSpeed);
	}

	void OnTriggerEnter2D(Collider2D other){ //when toby hides
		
		if(other.name == "toby"){
			if(GetComponent<AudioSource>()!=null){GetComponent<AudioSource>().Play();}//play sound
			// The hazard script reads isHided, so this flag is what actually shields the player.
			playerController.isHided=true;
			Fade(0);
		}
	}

	
	void OnTriggerExit2D(Collider2D other){ //when toby goes out
		
		if(other.name == "toby"){
			if(GetComponent<AudioSource>()!=null){GetComponent<AudioSource>().Play();}//play sound			
			playerController.isHided=false;
			Fade(1);
		}
	}

	/// <summary>
	/// 0 fades to the hidden colour; any other value restores the visible one.
	/// </summary>
	void Fade(int fadeDir){

		if(fadeDir == 0){
			targetColor = colorB;
		}else{targetColor = colorA;
		}
	}
}
