/*
 * Logs which joystick button went down this frame, for buttons 0 through 19, so a gamepad's button
 * numbering can be read off while playing. Input.GetKeyDown is true only on the frame a press
 * begins, so holding a button prints once. Each check is a separate if, so several buttons pressed
 * on the same frame each print their own line.
 */
using UnityEngine;

public class TEST_gamepadInput : MonoBehaviour {

	// Update is called once per frame
	void Update () {

        // KeyCode.JoystickButtonN means button N on any connected joystick, so a press on any pad
        // prints here. The printed number is N, padded to two digits.
        if (Input.GetKeyDown(KeyCode.JoystickButton0))
        {
            print("button  00");
        }
          if (Input.GetKeyDown(KeyCode.JoystickButton1))
        {
            print("button  01");
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton2))
        {
            print("button  02");
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton3))
        {
            print("button  03");
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton4))
        {
            print("button  04");
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton5))
        {
            print("button  05");
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton6))
        {
            print("button  06");
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton7))
        {
            print("button  07");
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton8))
        {
            print("button  08");
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton9))
        {
            print("button  09");
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton10))
        {
            print("button  10");
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton11))
        {
            print("button  11");
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton12))
        {
            print("button  12");
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton13))
        {
            print("button  13");
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton14))
        {
            print("button  14");
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton15))
        {
            print("button  15");
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton16))
        {
            print("button  16");
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton17))
        {
            print("button  17");
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton18))
        {
            print("button  18");
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton19))
        {
            print("button  19");
        }
             
	}
}
