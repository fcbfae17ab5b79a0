/*
 * Starts the bow's shoot animation and sets the arrow trap's trigger 1.2 seconds later.
 */
using UnityEngine;

public class evilToby_bowShot : MonoBehaviour {

    public Animator bowAnim;
	public ArrowTrap arrowTrap;

	public void ShootArrow () {
		Invoke ("ArrowTrap", 1.2f);
        bowAnim.SetTrigger("shoot");
	}

	void ArrowTrap(){
		arrowTrap.trigger = true;
	}
}
