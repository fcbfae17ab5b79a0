/*
 * Starts the referenced avalanche when toby enters this trigger. If it is already running, nothing
 * happens, so its shake and sound are not started again.
 */
using UnityEngine;

public class L10_RunAvalTrigger : MonoBehaviour {

    public L10_avalancheMover02 aval;


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "toby")
        {
            if (!aval.runAvalanche)
            {
                aval.RunAvalanche();
            }
        }
    }
}
