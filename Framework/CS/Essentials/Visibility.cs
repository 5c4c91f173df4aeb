using System.Collections;
using UnityEngine;

namespace CS.Essentials
{
	/// <summary>
	/// A visibility that depends on a service, found under the source name.
	/// </summary>
	public abstract class Visibility<T> : UI.ActionSchemeBasedUI.Visibility where T : class
	{
		[SerializeField]
		private string sourceName = "";

		[Injected]
		protected T Source;

		protected override IEnumerable AwakeEx()
		{
			yield return WaitAll(base.AwakeEx(), GetService(out Source, sourceName));
		}
	}
}
