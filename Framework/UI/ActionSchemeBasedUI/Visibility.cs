using CS.Essentials;
using UnityEngine;

namespace UI.ActionSchemeBasedUI
{
	/// <summary>
	/// Shows or hides its content, the child objects of its transform, so that the component itself
	/// keeps running while hidden. Invert shows the content when it is set not visible.
	/// </summary>
	public abstract class Visibility : InitializationBehaviour
	{
		[SerializeField]
		protected bool invert;

		protected void SetVisible(bool visible)
		{
			foreach (Transform child in transform)
			{
				child.gameObject.SetActive(visible != invert);
			}
		}
	}
}
