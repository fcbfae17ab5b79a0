using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class tvOS_UIback : MonoBehaviour {

	// Gamepad
	public int playerId;
	private Player player;

	void Awake()
	{
		// The Rewired player is looked up in Awake, so playerId must be set beforehand.
		player = ReInput.players.GetPlayer(playerId);
	}

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () 
	{
	}
}
