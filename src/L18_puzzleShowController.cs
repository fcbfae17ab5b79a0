/*
 * Shows a puzzle while the object named toby is inside this trigger and hides it on exit, moving
 * the puzzle transform to posB when shown and back to posA when hidden. While it is shown, the
 * on-screen controls, the player controller and the skeleton's AudioSource are off and the
 * Animator Speed is zero; hiding switches them back on. The level 18 panel reference is checked
 * first and the level 06 one only when it is empty. A panel whose isCombinationOK is already true
 * is not shown.
 */
using UnityEngine;

public class L18_puzzleShowController : MonoBehaviour {

	public Transform puzzle;
	public Transform posA;
	public Transform posB;
	public bool isPuzzleVisible = false;
	public L18_puzzlePanelController PuzzlePanel; //only in level 18
	public L06_puzzle PuzzlePanel_L06; //only in level 06

	public PlayerControllerTouchLayer toby;
	public GameObject UIcontrols;
	AudioSource tobyAudio;
	Animator tobyAnim;
	void Awake(){
		// The player needs a child named skeleton, or the lookups below fail with a null
		// reference.
		if(toby==null){toby = GameObject.Find("toby").GetComponent<PlayerControllerTouchLayer>();}
		tobyAudio= toby.transform.Find("skeleton").GetComponent<AudioSource>();
		tobyAnim= toby.transform.Find("skeleton").GetComponent<Animator>();}
	

	void ShowPuzzle(){

		if(PuzzlePanel!=null){
			if(!isPuzzleVisible && !PuzzlePanel.isCombinationOK){
				SetUIControls(false);
				isPuzzleVisible = true;
				if(puzzle != null){
					puzzle.localPosition = posB.localPosition;
				}
				toby.enabled =false;
				tobyAudio.enabled = false;
				tobyAnim.SetFloat("Speed", 0);
			}

		}else if(PuzzlePanel_L06!=null){
			if(!isPuzzleVisible && !PuzzlePanel_L06.isCombinationOK){
				SetUIControls(false);
				isPuzzleVisible = true;
				if(puzzle != null){
					puzzle.localPosition = posB.localPosition;
				}
				toby.enabled =false;
				tobyAudio.enabled = false;
				tobyAnim.SetFloat("Speed", 0);
			}
		}
	}

	public void HidePuzzle(){
		// Hiding ignores isCombinationOK, so leaving the trigger restores the controls whether or
		// not the puzzle was solved.
		if(isPuzzleVisible){
		SetUIControls(true);
		isPuzzleVisible = false;
		if(puzzle != null){
			puzzle.localPosition = posA.localPosition;
			}
		toby.enabled =true;
		tobyAudio.enabled = true;
		}
	}
	void OnTriggerEnter2D(Collider2D other){ 
	
		if(other.name == "toby"){ShowPuzzle();
			
		}
	}
	void OnTriggerExit2D(Collider2D other){ 
		
		if(other.name == "toby"){HidePuzzle();
		}
	}
	void Update(){
		if(isPuzzleVisible == true){}
	}

	void SetUIControls (bool setOn){

		// Levels without on-screen controls leave UIcontrols empty, and the method then does
		// nothing.
		if(UIcontrols == null){return;}
		print ("SetUIControls: "+setOn);
		UIcontrols.SetActive(setOn);
	}
}
