/*
 * On start, reparents the spawned storm under the scene object named sandStorm; DestroyStorm
 * removes it.
 */
using UnityEngine;

public class L07_sandStormParent : MonoBehaviour
{
	void Start ()
	{
		transform.parent = GameObject.Find ("sandStorm").transform;		
	}

	void Update ()
	{	}

	void DestroyStorm ()
	{
		Destroy (gameObject);
	}
}
