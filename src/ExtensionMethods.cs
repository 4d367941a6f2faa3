/*
 * Lets any Vector3 become a Vector2 by dropping its z value.
 */
using UnityEngine;

public static class ExtensionMethods{

	public static Vector2 toVector2(this Vector3 vec3){

		return new Vector2 (vec3.x, vec3.y);
	}
}
