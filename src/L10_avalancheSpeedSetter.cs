/*
 * Sets the avalanche's speed to newSpeed when an object named exactly Avalanche enters this
 * trigger. The collider is matched only by name; the speed is written to the Avalanche field.
 */
using UnityEngine;

public class L10_avalancheSpeedSetter : MonoBehaviour {
    public L10_avalancheMover02 Avalanche;
    public float newSpeed = 1;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Avalanche")
        {
            print("avalancheSpeedSetter collision");
            Avalanche.avalancheSpeed = newSpeed;
        }
    }
}
