using UnityEngine;

/// <summary>
/// Sends OnLeftClick to the object whose collider is under a mouse (or touch) press.
/// TouchControlVisible is only a serialized flag; nothing here reads it.
/// </summary>
public class touchController : MonoBehaviour
{
    
    public bool TouchControlVisible;
    
    
    void Start()
    {

    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A zero-direction raycast only hits a collider under the point.
            RaycastHit2D hit = Physics2D.Raycast(new Vector2(mousePos.x, mousePos.y), Vector2.zero);
            if (hit.collider != null)
            {
                hit.collider.gameObject.SendMessage("OnLeftClick");
            }
        }
    }
}
