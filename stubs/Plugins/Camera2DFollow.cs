// Replacement for Unity Standard Assets' Camera2DFollow (named in the global namespace, as the scripts
// name it): each frame the camera eases its x/y toward the target, slower with a larger damping; z is kept.
using UnityEngine;

public class Camera2DFollow : MonoBehaviour
{
	public Transform target;
	public float damping = 1f;

	void LateUpdate()
	{
		if (target == null) return;
		Vector3 p = transform.position;
		Vector2 eased = Vector2.Lerp(p, target.position, damping > 0f ? Time.deltaTime / damping : 1f);
		transform.position = new Vector3(eased.x, eased.y, p.z);
	}
}
