using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace CS.Snapshots
{
	/// <summary>
	/// The [ComponentSnapshot] members of every snapshot component in the scene, private ones and
	/// those of base classes included, and the place and motion of every body in the scene, as they
	/// were at one step.
	/// </summary>
	public class Snapshot
	{
		private readonly int step;
		private readonly Component[] components;
		private readonly List<(Component component, MemberInfo member, object value)> values = new List<(Component, MemberInfo, object)>();
		private readonly (Rigidbody2D body, Vector2 position, float rotation, Vector2 velocity, float angularVelocity)[] bodies;

		public Snapshot(int step)
		{
			this.step = step;
			components = Object.FindObjectsOfType(typeof(ISnapshotComponent)).Cast<Component>().ToArray();
			foreach (Component component in components)
			{
				((ISnapshotComponent)component).BeforeSnapshot();
				(component as IComplexComponentSnapshot)?.BeforeCreateSnapshot?.Invoke(step);
				foreach (MemberInfo member in Members(component))
				{
					values.Add((component, member, member is FieldInfo field ? field.GetValue(component) : ((PropertyInfo)member).GetValue(component)));
				}
			}
			bodies = Object.FindObjectsOfType<Rigidbody2D>().Select(b => (b, b.position, b.rotation, b.velocity, b.angularVelocity)).ToArray();
		}

		private static IEnumerable<MemberInfo> Members(Component component)
		{
			for (System.Type t = component.GetType(); t != null; t = t.BaseType)
			{
				foreach (MemberInfo member in t.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((member is FieldInfo || member is PropertyInfo) && member.IsDefined(typeof(ComponentSnapshotAttribute)))
					{
						yield return member;
					}
				}
			}
		}

		/// <summary>
		/// Writes the values back into the components and the bodies that still exist.
		/// </summary>
		public void Restore()
		{
			foreach (var (component, member, value) in values.Where(v => v.component != null))
			{
				if (member is FieldInfo field)
				{
					field.SetValue(component, value);
				}
				else
				{
					((PropertyInfo)member).SetValue(component, value);
				}
			}
			foreach (var (body, position, rotation, velocity, angularVelocity) in bodies.Where(b => b.body != null))
			{
				body.position = position;
				body.rotation = rotation;
				body.velocity = velocity;
				body.angularVelocity = angularVelocity;
			}
			foreach (Component component in components.Where(c => c != null))
			{
				(component as IComplexComponentSnapshot)?.AfterRestoreSnapshot?.Invoke(step);
			}
		}
	}
}
