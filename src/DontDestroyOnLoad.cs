/*
 * Keeps this object alive across scene loads once DontDestroyOnLoadNextLevel is called.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
 public void DontDestroyOnLoadNextLevel()
 {
  DontDestroyOnLoad(gameObject);
 } 
}
