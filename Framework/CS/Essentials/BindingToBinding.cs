using System.Collections;
using UnityEngine;

namespace CS.Essentials
{
	/// <summary>
	/// A binding whose value is made from another binding, the source, found under the source name;
	/// it is made again each time the source changes.
	/// </summary>
	public abstract class BindingToBinding<TSource, TData> : RootBinding<TData>
	{
		[SerializeField]
		private string sourceName = "";

		[Injected]
		protected IBinding<TSource> Source;

		protected override IEnumerable AwakeEx()
		{
			yield return WaitAll(base.AwakeEx(), GetService(out Source, sourceName));
		}

		protected abstract TData GetData();

		protected void UpdateBindingImmediate()
		{
			SetImmediate(GetData());
		}

		protected override void OnServiceChanged()
		{
			base.OnServiceChanged();
			UpdateBindingImmediate();
		}
	}
}
