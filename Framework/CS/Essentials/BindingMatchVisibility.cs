using System.Collections;
using UnityEngine;

namespace CS.Essentials
{
	/// <summary>
	/// Visible while the source binding and the match binding are bound to the same value.
	/// </summary>
	public class BindingMatchVisibility<T> : Visibility<IBinding<T>>
	{
		[SerializeField]
		private string matchSourceName = "";

		[Injected]
		private IBinding<T> matchSource;

		protected override IEnumerable AwakeEx()
		{
			yield return WaitAll(base.AwakeEx(), GetService(out matchSource, matchSourceName));
		}

		protected override void OnServiceChanged()
		{
			base.OnServiceChanged();
			SetVisible(Source.IsBound && matchSource.IsBound && Equals(Source.Data, matchSource.Data));
		}
	}
}
