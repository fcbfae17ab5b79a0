/*
 * Reloads the current scene whenever the R key is pressed.
 */
using UnityEngine;

public class Debug_RestartScene_R : MonoBehaviour { void Update ( ) { if (Input.GetKeyDown("r") ) {     Application.LoadLevel(Application.loadedLevel); } } }
