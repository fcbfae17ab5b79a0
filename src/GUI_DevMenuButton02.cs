/*
 * Draws an on-screen "OtherTestLevel" button whose press only prints a message.
 */
using UnityEngine;

public class GUI_DevMenuButton02 : MonoBehaviour
{

    void OnGUI()
    {
     if (GUI.Button(new Rect(10, 60, 100, 25), "OtherTestLevel"))
     {  
      print("implement other test level method");
     }
    }
    
}
