/*
 * Records key-down events from OnGUI in a table of one flag per key, which GetKeyDown reads once
 * and LateUpdate wipes. OnGUI runs after LateUpdate, so a press can be read during the next
 * frame's Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class KeyInputCode : MonoBehaviour {

    Dictionary<KeyCode, bool> keyinput;
    static KeyInputCode ins;

	// Use this for initialization
	void Awake () {
        ins = this;
        keyinput = new Dictionary<KeyCode, bool>();
	}


    /// <summary>
    /// Reading the flag clears it, so only the first caller in a frame gets true.
    /// </summary>
    public static bool GetKeyDown(KeyCode code)
    {
        if (ins.keyinput.ContainsKey(code))
        {
            if (ins.keyinput[code])
            {
                ins.keyinput[code] = false;
                return true;
            }
        }

        return false;
    }

    void OnGUI()
    {
        if (Input.anyKeyDown)
        {
            Event ev = Event.current;
            if (ev.isKey)
            {
                keyinput[Event.current.keyCode] = true;
            }
        }
    }

    void LateUpdate()
    {
        keyinput.Clear();
    }
}
