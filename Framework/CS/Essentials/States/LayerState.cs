using UnityEngine;

namespace CS.Essentials.States
{
	/// <summary>
	/// A state of one layer of the game's states; the states of a layer exclude each other.
	/// </summary>
	public class LayerState : ScriptableObject
	{
		[SerializeField]
		private string layer = "";

		public string Layer => layer;
	}
}
