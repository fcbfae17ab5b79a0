using UnityEngine;

public class LaserController : MonoBehaviour {

	private LineRenderer lineRenderer;


	void Start() {

		lineRenderer = GetComponent<LineRenderer>();
		lineRenderer.enabled = true;
	}

	void Update() {

				// Casts along world +X with no length or layer limit.
				RaycastHit2D hit = Physics2D.Raycast(transform.position, new Vector2(1f, 0f));
				Debug.DrawRay(transform.position, new Vector2(1f, 0f));
				if (hit.collider)
		        {
		            lineRenderer.SetPosition(0, transform.position);
		            // The beam ends at the point where it was hit.
		            lineRenderer.SetPosition(1, hit.point);

		        }
				else 
				{
					lineRenderer.SetPosition(0, transform.position);
		            // With no hit, the beam is one unit long, as the debug ray.
		            lineRenderer.SetPosition(1, new Vector2(transform.position.x + 1f, transform.position.y));
				}
	}
}
