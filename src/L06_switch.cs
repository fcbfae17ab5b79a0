/*
 * A switch the player toggles with USE while standing in its trigger. Turning it on lights it and
 * plays its audio, and delayTime seconds after the latest press it turns itself off again. The
 * legacy or cross-platform USE input is chosen by _GAME_SETTINGS.touchControll, and the Rewired
 * Use action is accepted in either mode.
 */
using UnityEngine;
using Rewired;
using UnityStandardAssets.CrossPlatformInput;

public class L06_switch : MonoBehaviour
{
	public GameObject _GM;
	public SpriteRenderer button;
	public SpriteRenderer lightCircle;
	public Color colorOff;
	public Color colorOn;
	public bool isSwitchOn;
	public float delayTime = 1f;
	private GameObject _MainAudioPlayer;
	private bool touchControll;
	public bool isPlayerAround;

	public int playerId;
	private Rewired.Player player;

	void Awake ()
	{
		player = Rewired.ReInput.players.GetPlayer (playerId);
		_MainAudioPlayer = GameObject.Find ("_MainAudioPlayer");
		if (_GM == null) {
			GameObject.Find ("_GM");
		}
		touchControll = _GAME_SETTINGS.touchControll;
		if (button == null) {
			button = transform.Find ("Button").GetComponent<SpriteRenderer> ();		
		}
	}

	void Update ()
	{	
		// Legacy USE counts only without touch control and cross-platform USE only with it; the
		// Rewired check runs when neither matched.
		if (!touchControll && Input.GetButtonDown ("USE") && isPlayerAround) {
			OnOffSwitch ();
		} else if (touchControll && CrossPlatformInputManager.GetButtonDown ("USE") && isPlayerAround) {	
			OnOffSwitch ();
		} else if (player.GetButtonDown("Use") && isPlayerAround) {
			OnOffSwitch ();
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.name == "toby") {
			isPlayerAround = true;
			_GAME_SETTINGS.isPlayerAroundAnyButton = true;
		}
	}

	void OnTriggerExit2D (Collider2D other)
	{
		if (other.name == "toby") {
			isPlayerAround = false;
			_GAME_SETTINGS.isPlayerAroundAnyButton = false;
		}
	}
		
	/// <summary>
	/// Forces the switch off whatever its current state; it is scheduled by OnOffSwitch.
	/// </summary>
	void OffSwitch ()
	{
		isSwitchOn = false;
		button.color = colorOff;
		lightCircle.enabled = false;
		GetComponent<AudioSource> ().Stop ();
		if (_MainAudioPlayer != null) {
			_MainAudioPlayer.GetComponent<MainAudioPlayer> ().PlaySound (6);
		}
	}

	void OnOffSwitch ()
	{
		if (_MainAudioPlayer != null) {
			_MainAudioPlayer.GetComponent<MainAudioPlayer> ().PlaySound (7);
		}
		// Each press restarts the countdown: any pending OffSwitch is dropped, so the switch turns
		// off delayTime after the most recent press.
		CancelInvoke ("OffSwitch");
		Invoke ("OffSwitch", delayTime);
		isSwitchOn = !isSwitchOn;
		if (isSwitchOn) {
			button.color = colorOn;
			lightCircle.enabled = true;
		} else {
			button.color = colorOff;
			lightCircle.enabled = false;
		}
		if (isSwitchOn) {
			GetComponent<AudioSource> ().Play ();
		} else {
			GetComponent<AudioSource>().Stop();
		}
	}
}
