using UnityEngine;

/// <summary>
/// Destroys its object on any platform other than tvOS.
/// </summary>
public class tvOSremoteHint : MonoBehaviour {

	
	void Awake () 
	{
		if (Application.platform != RuntimePlatform.tvOS)
		{
			Destroy(this.gameObject);
		}
	}
}
