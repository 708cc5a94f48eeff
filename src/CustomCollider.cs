/*
 * Keeps each instance in CustomPhysics' shared collider list from Awake until OnDestroy, so point
 * tests see it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomCollider : MonoBehaviour
{
	public bool enable;
	public Vector2 colliderSize;
	public Rect colliderRect;

	// Use this for initialization
	void Awake()
	{
		CustomPhysics.colliderList.Add(this);
	}

	void OnDestroy()
	{
		CustomPhysics.colliderList.Remove(this);
	}
}
