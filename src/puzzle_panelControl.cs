using UnityEngine;

/// <summary>
/// Contains no behavior; attaching it has no effect.
/// </summary>
public class puzzle_panelControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
