/*
 * Exposes the transform of the most recently awakened instance through the static root.
 */
using UnityEngine;

public class JhDragDropRoot : MonoBehaviour
{
	public static Transform root;
	void Awake()
	{
		root = transform;
	}
}
