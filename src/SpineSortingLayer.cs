/*
 * Sets this object's renderer sorting layer and order from the serialized values at start.
 */
using UnityEngine;

public class SpineSortingLayer : MonoBehaviour {

    public int layer;
    public string sortingLayerName;

	void Start () 
    {
        GetComponent<Renderer>().sortingLayerName = sortingLayerName;
        GetComponent<Renderer>().sortingOrder = layer;
	}

}
