// Stand-in for the game engine's UnityEngine.Object and ScriptableObject (the engine can't be had
// here): instance ids, a destroyed object comparing equal to null, instantiation, destruction and
// finding the scene's objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int lastInstanceID;
		readonly int instanceID = ++lastInstanceID;
		string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get => objectName;
			set => objectName = value;
		}

		public int GetInstanceID() => instanceID;

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => !IsNull(o);

		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

		public override int GetHashCode() => instanceID;

		public static GameObject Instantiate(GameObject original, Transform parent) => GameObject.Copy(original, parent);

		public static void DestroyImmediate(Object obj)
		{
			if (obj is GameObject gameObject)
			{
				gameObject.DestroyNow();
			}
			else if (obj is Component component)
			{
				component.gameObject.Remove(component);
			}
			else if (!ReferenceEquals(obj, null))
			{
				obj.destroyed = true;
			}
		}

		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

		/// <summary>
		/// The objects of the type (an interface too) on the scene's active objects; prefabs are not in
		/// the scene.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject gameObject in GameObject.all.Where(g => g.live))
			{
				if (type.IsInstanceOfType(gameObject))
				{
					found.Add(gameObject);
				}
				found.AddRange(gameObject.components.Where(type.IsInstanceOfType));
			}
			return found.ToArray();
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
	}
}
