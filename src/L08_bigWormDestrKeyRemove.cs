/*
 * When the object named toby enters this trigger while key is active, key is hidden, and two
 * seconds later switchKey is activated.
 */
using UnityEngine;

public class L08_bigWormDestrKeyRemove : MonoBehaviour {

    public GameObject key;
    public GameObject switchKey;


	private void OnTriggerEnter2D (Collider2D other) {
        if (other.name == "toby")
        {
            if (key.activeSelf)
            {
                key.SetActive(false);
                Invoke("ReturnKey", 2);
            }
            
        }
	}

    void ReturnKey() {
        switchKey.SetActive(true);
    }
}
