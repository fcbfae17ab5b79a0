using UnityEngine;

public class L10_StopAvalTrigger : MonoBehaviour {

    public L10_avalancheMover02 aval;

    public GameObject[] objects;
    public string[] messages;


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "toby")
        {
            if (aval.runAvalanche && !aval.IsInvoking("InvokedStop"))
            {
                // Messages go out only when both arrays are non-empty and of equal length, with
                // objects[i] receiving messages[i]. The stop itself lands 1.5 s later, and entering
                // again before it changes nothing.
                if (objects.Length > 0 && messages.Length == objects.Length)
                {
                    for (int i = 0; i < objects.Length; i++)
                    {
                        objects[i].SendMessage(messages[i]);
                    }
                    
                }

                aval.StopAvalanche();
            }
        }
    }
}
