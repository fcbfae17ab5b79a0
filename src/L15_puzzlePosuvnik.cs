/*
 * Waits until the shared L15_puzzle is unlocked, then acts on the first press or click. It plays
 * every clip in audioClips at once and slides this object 2.3 local units along x. After 0.5 s it
 * hides the L15_puzzle object, re-enables the player controller and its audio, and sends the
 * configured messages. The local unlocked flag lets this happen only once.
 */
using UnityEngine;

public class L15_puzzlePosuvnik : MonoBehaviour {

	// PUZZLE BUTTON MOVER

	public L15_puzzle puzzleController;
	public GameObject L15_puzzle;
	public AudioClip[] audioClips;
	private bool unlocked = false;
	private float position1;
	private float position0;

	private float targetPosition;
	

	public float moveSpeed = 2.0f;

	public GameObject[] objectsToSendMessage;
	public string[] messagesToSend;
	public float[] values;

	public PlayerControllerTouchLayer toby;
	private AudioSource tobyAudio;

	private void Awake ()
	{
		position1 = transform.localPosition.x;
		position0 = transform.localPosition.x + 2.3f;
		targetPosition = position1;

		if (toby == null) 
			toby = GameObject.Find ("toby").GetComponent<PlayerControllerTouchLayer> ();
		tobyAudio = toby.transform.Find ("skeleton").GetComponent<AudioSource> ();
	}

	private void Update ()
	{
		float posX = Mathf.Lerp (transform.localPosition.x, targetPosition, Time.deltaTime * moveSpeed);
		transform.localPosition = new Vector3 (posX, transform.localPosition.y, transform.localPosition.z);
	}

	private void OnLeftClick ()
	{
		
		if (puzzleController.unlocked && !unlocked)
		{
			for (int i = 0; i < audioClips.Length; ++i)
				GetComponent<AudioSource> ().PlayOneShot (audioClips [i]);
			
			unlocked = true;
			targetPosition = position0;
			Invoke ("DisablePuzzle", 0.5f);
		}
	}

	public void PushButton ()
	{
		if (puzzleController.unlocked && !unlocked)
		{
			for (int i = 0; i < audioClips.Length; ++i)
				GetComponent<AudioSource> ().PlayOneShot (audioClips [i]);
			
			unlocked = true;
			targetPosition = position0;
			Invoke ("DisablePuzzle", 0.5f);
		}
	}

	private void DisablePuzzle ()
	{
		L15_puzzle.SetActive (false);
		toby.enabled = true;
		tobyAudio.enabled = true;

		// Messages are sent only when the message and target arrays have the same nonzero length.
		// values[i] is passed as an argument only when it exists and is nonzero. For example,
		// values {2} with two messages sends the first with 2 and the second with no argument.
		if (messagesToSend.Length == objectsToSendMessage.Length && objectsToSendMessage.Length > 0)
		{
			for (int i = 0; i < messagesToSend.Length; ++i)
			{
				if (values.Length > i && values [i] != 0)
				{
					objectsToSendMessage [i].SendMessage (messagesToSend [i], values [i]);
				}
				else 
				{
					objectsToSendMessage [i].SendMessage (messagesToSend [i]);
				}
			}
		}
	}
}
