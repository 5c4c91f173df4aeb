using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace CS.Essentials
{
	/// <summary>
	/// A behaviour that initializes over frames: Awake runs AwakeEx as a coroutine, which waits for
	/// the services it asks for. When AwakeEx has ended the behaviour is initialized, enabled, and
	/// told of its services, and again each time one of them changes.
	/// </summary>
	public abstract class InitializationBehaviour : MonoBehaviour, IDependencyObject
	{
		bool enabledEx;

		public event Action<IDependencyObject> Changed;

		public bool IsInitialized { get; private set; }

		protected virtual void Awake()
		{
			StartCoroutine(Initialize());
		}

		IEnumerator Initialize()
		{
			yield return Run(AwakeEx());
			IsInitialized = true;
			if (isActiveAndEnabled)
			{
				EnableEx();
			}
			OnServiceChanged();
		}

		void OnEnable()
		{
			if (IsInitialized)
			{
				EnableEx();
			}
		}

		void OnDisable()
		{
			if (enabledEx)
			{
				enabledEx = false;
				OnDisableEx();
			}
		}

		void EnableEx()
		{
			if (!enabledEx)
			{
				enabledEx = true;
				OnEnableEx();
			}
		}

		protected virtual IEnumerable AwakeEx()
		{
			yield break;
		}

		protected virtual void OnEnableEx()
		{
		}

		protected virtual void OnDisableEx()
		{
		}

		protected virtual void OnServiceChanged()
		{
		}

		protected void SetChanged()
		{
			Changed?.Invoke(this);
		}

		/// <summary>
		/// Runs nested IEnumerables in place; anything else that is yielded waits a frame.
		/// </summary>
		static IEnumerator Run(IEnumerable part)
		{
			foreach (object step in part)
			{
				if (step is IEnumerable nested)
				{
					IEnumerator inner = Run(nested);
					while (inner.MoveNext())
					{
						yield return null;
					}
				}
				else
				{
					yield return null;
				}
			}
		}

		/// <summary>
		/// Runs the parts side by side and ends when all of them have.
		/// </summary>
		protected IEnumerable WaitAll(params IEnumerable[] parts)
		{
			List<IEnumerator> running = parts.Select(Run).ToList();
			while (true)
			{
				running.RemoveAll(part => !part.MoveNext());
				if (running.Count == 0)
				{
					yield break;
				}
				yield return null;
			}
		}

		/// <summary>
		/// Finds a service of type T, named by its object when a name is given: on this object or
		/// its parents first, then in the scene. The returned IEnumerable ends once the service is
		/// initialized; one that appears later is put into the [Injected] field of its type.
		/// </summary>
		protected IEnumerable GetService<T>(out T service, string name = null, bool required = false) where T : class
		{
			service = FindService<T>(name);
			if (service == null && required)
			{
				Debug.LogError($"{GetType().Name} on {this.name}: no service {typeof(T).Name} {name}");
			}
			return WaitForService(service, name);
		}

		T FindService<T>(string name) where T : class
		{
			Component[] candidates = FindObjectsOfType(typeof(T)).Cast<Component>()
				.Where(c => c != this && (string.IsNullOrEmpty(name) || c.name == name)).ToArray();
			for (Transform t = transform; t != null; t = t.parent)
			{
				Component own = candidates.FirstOrDefault(c => c.transform == t);
				if (own != null)
				{
					return own as T;
				}
			}
			return candidates.FirstOrDefault() as T;
		}

		IEnumerable WaitForService<T>(T service, string name) where T : class
		{
			while (service == null)
			{
				yield return null;
				service = FindService<T>(name);
				if (service != null)
				{
					Inject(service);
				}
			}
			if (service is IDependencyObject dependency)
			{
				dependency.Changed += _ =>
				{
					if (IsInitialized && this != null)
					{
						OnServiceChanged();
					}
				};
			}
			while (service is InitializationBehaviour behaviour && !behaviour.IsInitialized)
			{
				yield return null;
			}
		}

		void Inject<T>(T service)
		{
			for (Type t = GetType(); t != null; t = t.BaseType)
			{
				FieldInfo field = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(f => f.FieldType == typeof(T) && f.IsDefined(typeof(InjectedAttribute)) && f.GetValue(this) == null);
				if (field != null)
				{
					field.SetValue(this, service);
					return;
				}
			}
		}
	}
}
