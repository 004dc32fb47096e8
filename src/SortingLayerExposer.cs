/*
 * Copies the inspector's sorting layer name and order onto this object's MeshRenderer once, at
 * Awake.
 */
using UnityEngine;

public class SortingLayerExposer : MonoBehaviour
{
	public string SortingLayerName = "Default";

	public int SortingOrder;

	void Awake()
	{
		this.gameObject.GetComponent<MeshRenderer> ().sortingLayerName = SortingLayerName;
		this.gameObject.GetComponent<MeshRenderer> ().sortingOrder = SortingOrder;
	}
}
