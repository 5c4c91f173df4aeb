using System;
using CS.Essentials;
using UnityEngine;

namespace CS.BridgeGameSDK
{
	/// <summary>
	/// A link of a bridge; its length is its transform's x scale.
	/// </summary>
	public class BridgeLink : InitializationBehaviour
	{
		public event Action LengthChanged;

		public float Length
		{
			get => transform.localScale.x;
			set
			{
				transform.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z);
				LengthChanged?.Invoke();
			}
		}
	}
}
