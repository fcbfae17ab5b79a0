/*
 * Empty component; its Start and Update do nothing.
 */
using UnityEngine;

public class PlayerTouchController : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
