using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace CS.Essentials
{
	/// <summary>
	/// Writes GetText() into the Text on its object each time its source, found under the source
	/// name, changes.
	/// </summary>
	public abstract class UIText<T> : InitializationBehaviour where T : class
	{
		[SerializeField]
		private string sourceName = "";

		[Injected]
		protected T Source;

		protected override IEnumerable AwakeEx()
		{
			yield return WaitAll(base.AwakeEx(), GetService(out Source, sourceName));
		}

		protected abstract string GetText();

		protected override void OnServiceChanged()
		{
			base.OnServiceChanged();
			GetComponent<Text>().text = GetText();
		}
	}
}
