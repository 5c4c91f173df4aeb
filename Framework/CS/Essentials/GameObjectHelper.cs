/*
 * Static wrappers that instantiate a prefab under a parent and destroy an object at once.
 */
using UnityEngine;

namespace CS.Essentials
{
	public static class GameObjectHelper
	{
		public static GameObject Instantiate(GameObject prefab, Transform parent)
		{
			return Object.Instantiate(prefab, parent);
		}

		public static void DestroyImmediate(GameObject obj)
		{
			Object.DestroyImmediate(obj);
		}
	}
}
