/*
 * Destroys this object after lives trigger entries by objects named "Destroyer", two by default.
 */
using UnityEngine;

public class bomberman_boxDestroyer : MonoBehaviour {

    public int lives = 2;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Destroyer")
        {
            lives--;
            if (lives <= 0)
                Destroy(gameObject);
        }
    }
}
