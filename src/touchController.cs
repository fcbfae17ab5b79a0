using UnityEngine;

/// <summary>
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

    }
}
