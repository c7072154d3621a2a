/*
 * On Awake, copies the sorting order and sorting layer name set in the inspector onto this
 * object's Renderer.
 */
using UnityEngine;

public class SortLayerText : MonoBehaviour {

	public int sortingOrder;
	public string sortingLayerName = string.Empty; 

	void Awake () {
		GetComponent<Renderer> ().sortingOrder = sortingOrder;
		GetComponent<Renderer> ().sortingLayerName = sortingLayerName;
	}
}
