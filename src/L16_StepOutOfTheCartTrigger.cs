/*
 * The first time a Player-tagged collider enters, sends one message to the target after delay
 * seconds. isMessageSent stops later entries from sending again.
 */
using UnityEngine;

public class L16_StepOutOfTheCartTrigger : MonoBehaviour
{
	public GameObject objectToSendMessage;
	public string messageToSend;
	public float delay = 0f;
	private bool isMessageSent = false;

	private void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.CompareTag ("Player") && !isMessageSent)
		{
			isMessageSent = true;
			Invoke ("SendMessage", delay);
		}
	}

	private void SendMessage ()
	{
		if (objectToSendMessage != null && messageToSend != null)
		{
			objectToSendMessage.SendMessage (messageToSend);
		}
	}
}
