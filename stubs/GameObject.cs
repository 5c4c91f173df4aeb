// Stand-in for the game engine's UnityEngine.GameObject (the engine can't be had here): components,
// the active state, the lifecycle calls it causes (Awake once when first active in the hierarchy,
// OnEnable and OnDisable as the active and enabled state change, OnDestroy), and prefab copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;

		/// <summary>
		/// Any int is kept here, while Unity accepts only layers 0 to 31.
		/// </summary>
		public int layer;

		public bool activeSelf { get; private set; } = true;

		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			all.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Active in the scene: not destroyed, not part of a prefab, active in the hierarchy.
		/// </summary>
		internal bool live => !destroyed && !transform.Root.gameObject.prefab && activeInHierarchy;

		public void SetActive(bool value)
		{
			activeSelf = value;
			Sync();
		}

		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T), true);
			Attach(component);
			Sync(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		internal void Remove(Component component)
		{
			if (component is Behaviour behaviour)
			{
				Stop(behaviour, true);
			}
			components.Remove(component);
			component.destroyed = true;
		}

		/// <summary>
		/// Brings the lifecycle of this object's and its children's behaviours in line with their
		/// state.
		/// </summary>
		internal void Sync()
		{
			foreach (Component component in components.ToArray())
			{
				Sync(component);
			}
			foreach (Transform child in transform.Cast<Transform>().ToArray())
			{
				child.gameObject.Sync();
			}
		}

		internal static void Sync(Component component)
		{
			if (!(component is Behaviour behaviour) || behaviour.destroyed)
			{
				return;
			}
			bool live = behaviour.gameObject.live;
			if (live && !behaviour.awoken)
			{
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
			if (live && behaviour.enabled && !behaviour.onEnabled)
			{
				behaviour.onEnabled = true;
				Send(behaviour, "OnEnable");
			}
			else if (!(live && behaviour.enabled) && behaviour.onEnabled)
			{
				Stop(behaviour, false);
			}
			if (!live && behaviour is MonoBehaviour mono)
			{
				mono.routines.Clear();
			}
		}

		static void Stop(Behaviour behaviour, bool destroy)
		{
			if (behaviour.onEnabled)
			{
				behaviour.onEnabled = false;
				Send(behaviour, "OnDisable");
			}
			if (destroy && behaviour.awoken)
			{
				Send(behaviour, "OnDestroy");
			}
		}

		internal void DestroyNow()
		{
			foreach (Transform child in transform.Cast<Transform>().ToArray())
			{
				child.gameObject.DestroyNow();
			}
			foreach (Component component in components.ToArray())
			{
				Remove(component);
			}
			transform.Attach(null);
			destroyed = true;
			all.Remove(this);
		}

		/// <summary>
		/// Calls the lifecycle method of that name that the behaviour's class, or the nearest base
		/// class, declares, whatever its access.
		/// </summary>
		internal static void Send(Component target, string message, params object[] args)
		{
			Type type = target.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
				{
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
				}
				messages[(type, message)] = method;
			}
			// An exception from a lifecycle method reaches the caller here, while Unity logs it
			// and carries on.
			try
			{
				method?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		/// <summary>
		/// Copies a hierarchy as the engine instantiates a prefab: new component instances, their
		/// serialized fields copied, references into the copied hierarchy pointed at the copies.
		/// </summary>
		internal static GameObject Copy(GameObject original, Transform parent)
		{
			var copies = new Dictionary<Object, Object>();
			GameObject copy = CopyHierarchy(original, copies);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
			{
				CopyFields(pair.Key, pair.Value, pair.Key.GetType(), copies);
			}
			copy.transform.Attach(parent);
			copy.Sync();
			return copy;
		}

		static GameObject CopyHierarchy(GameObject original, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(original.name) { layer = original.layer, activeSelf = original.activeSelf };
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			copy.transform.CopyLocal(original.transform);
			foreach (Component component in original.components.Where(c => !(c is Transform)))
			{
				var componentCopy = (Component)Activator.CreateInstance(component.GetType(), true);
				if (component is Behaviour behaviour)
				{
					((Behaviour)componentCopy).isEnabled = behaviour.isEnabled;
				}
				copy.Attach(componentCopy);
				copies[component] = componentCopy;
			}
			foreach (Transform child in original.transform)
			{
				CopyHierarchy(child.gameObject, copies).transform.Attach(copy.transform);
			}
			return copy;
		}

		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> copies)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsDefined(typeof(NonSerializedAttribute)) && !field.IsInitOnly)
					{
						field.SetValue(to, CopyValue(field.GetValue(from), copies));
					}
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> copies)
		{
			switch (value)
			{
				case Object o:
					return copies.TryGetValue(o, out Object copy) ? copy : o;
				case string _:
					return value;
				case Array array:
					var arrayCopy = (Array)array.Clone();
					for (int i = 0; i < array.Length; i++)
					{
						arrayCopy.SetValue(CopyValue(array.GetValue(i), copies), i);
					}
					return arrayCopy;
				case IList list:
					var listCopy = (IList)Activator.CreateInstance(list.GetType());
					foreach (object item in list)
					{
						listCopy.Add(CopyValue(item, copies));
					}
					return listCopy;
				case object serializable when serializable.GetType().IsDefined(typeof(SerializableAttribute), false) && !serializable.GetType().IsValueType:
					object serializableCopy = Activator.CreateInstance(serializable.GetType(), true);
					CopyFields(serializable, serializableCopy, serializable.GetType(), copies);
					return serializableCopy;
				default:
					return value;
			}
		}
	}
}
