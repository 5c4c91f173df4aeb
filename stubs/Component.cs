// Stand-in for the game engine's Component, Behaviour, MonoBehaviour and Transform (the engine can't
// be had here): component lookups, the enabled state, coroutines, and the transform hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		/// <summary>
		/// Depth first through this object and its children, on active objects only.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			if (!gameObject.activeInHierarchy)
			{
				return default;
			}
			T found = GetComponent<T>();
			foreach (Transform child in transform)
			{
				if (found != null)
				{
					break;
				}
				found = child.GetComponentInChildren<T>();
			}
			return found;
		}
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		internal bool awoken;
		internal bool onEnabled;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				isEnabled = value;
				GameObject.Sync(this);
			}
		}

		public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Stack<IEnumerator>> routines = new List<Stack<IEnumerator>>();

		/// <summary>
		/// Runs the routine to its first wait now; it goes on after each frame's Update while the
		/// object is active. A yielded IEnumerator runs nested, anything else waits a frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			var stack = new Stack<IEnumerator>();
			stack.Push(routine);
			if (Advance(stack))
			{
				routines.Add(stack);
			}
		}

		internal static bool Advance(Stack<IEnumerator> stack)
		{
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				if (!top.MoveNext())
				{
					stack.Pop();
				}
				else if (top.Current is IEnumerator nested)
				{
					stack.Push(nested);
				}
				else
				{
					return true;
				}
			}
			return false;
		}
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;

		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent
		{
			get => parentTransform;
			set => SetParent(value);
		}

		internal Transform Root => parentTransform == null ? this : parentTransform.Root;

		/// <summary>
		/// Keeps the world position and rotation, as the engine does by default.
		/// </summary>
		public void SetParent(Transform parent)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Attach(parent);
			position = worldPosition;
			rotation = worldRotation;
			gameObject.Sync();
		}

		internal void Attach(Transform parent)
		{
			parentTransform?.children.Remove(this);
			parentTransform = parent;
			parent?.children.Add(this);
		}

		internal void CopyLocal(Transform original)
		{
			localPosition = original.localPosition;
			localRotation = original.localRotation;
			localScale = original.localScale;
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
			set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 right => rotation * new Vector3(1f, 0f, 0f);

		public Vector3 lossyScale => parentTransform == null ? localScale : Scale(parentTransform.lossyScale, localScale);

		static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

		Vector3 TransformPoint(Vector3 point)
		{
			Vector3 local = localPosition + localRotation * Scale(localScale, point);
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
			Vector3 unscaled = Quaternion.Inverse(localRotation) * (local - localPosition);
			return new Vector3(unscaled.x / localScale.x, unscaled.y / localScale.y, unscaled.z / localScale.z);
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}
}
