/*
 * Each frame, Update scans every KeyCode and stores the name of a key pressed that frame, which
 * OnGUI reads. OnGUI draws that name, both axis values and the GameObject's name as red text in
 * the top-left corner.
 */
using UnityEngine;

public class testKey : MonoBehaviour
{
    private string currentButton;


	void Start () { }
	

	void Update () {

	    System.Array keyCodes = System.Enum.GetValues(typeof(KeyCode));

	    // If several keys go down in one frame, the last match in the array wins, because each
	    // match overwrites currentButton.
	    for (int i = 0; i < keyCodes.Length; i++)
	    {
	        if (Input.GetKeyDown((KeyCode)keyCodes.GetValue(i)))
	        {
	            currentButton = keyCodes.GetValue(i).ToString();
	        }
	    }

	    // This logs every frame while the axis is off zero, not just once.
	    if (Input.GetAxis("Horizontal") != 0)
	    {
	        Debug.Log("水平轴的偏移");
	    }

    	if (Input.GetAxis("Vertical") != 0)
    	{
    	    Debug.Log("竖直轴的偏移");
    	}
	}

    private void OnGUI()
    {
        string label = "Current Button : " + currentButton +
                     "\n" + "水平轴的偏移" + Input.GetAxis("Horizontal") +
                     "\n" + "竖直轴的偏移" + Input.GetAxis("Vertical") +
                     "\n" + "当前脚本挂在|" + gameObject.name + "|下";

        GUIStyle gs = new GUIStyle();

        // A null background draws the text without a box behind it.
        gs.normal.background = null;

        gs.normal.textColor = new Color(1, 0, 0);
        gs.fontSize = 20;

        GUI.TextArea(new Rect(0,0,250,80),label,gs);
    }

}
