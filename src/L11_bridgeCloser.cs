/*
 * Sends message to bridge the first time toby enters this trigger. isMessageSent blocks repeat
 * sends until IsMessageSentFalse clears it. Because IsMessageSentFalse is private, it can only be
 * reached by name, for example through SendMessage or Invoke.
 */
using UnityEngine;

public class L11_bridgeCloser : MonoBehaviour {

    public GameObject bridge;
    public string message;

    bool isMessageSent;

	private void OnTriggerEnter2D (Collider2D other) {
        if (other.name == "toby" && !isMessageSent)
        {
            isMessageSent = true;
            bridge.SendMessage(message);
        }
	}

    void IsMessageSentFalse()
    {
        isMessageSent = false;
    }
}
