/*
 * Tests a point against the colliderRect of every listed collider, skipping disabled ones, and
 * returns true if any enabled rect contains it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomPhysics
{
	public static List<CustomCollider> colliderList = new List<CustomCollider>();

	public static bool CheckCollision(Vector2 pos)
	{
		bool hit = false;
		foreach (var collider in colliderList)
		{
			if (!collider.enable)
				continue;
			if (collider.colliderRect.Contains(pos))
			{
				hit = true;
			}
		}
		return hit;
	}
}
