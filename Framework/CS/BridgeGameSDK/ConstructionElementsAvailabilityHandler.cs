using System.Collections.Generic;
using CS.Essentials;

namespace CS.BridgeGameSDK
{
	/// <summary>
	/// Which construction elements the level allows, when the level overrides them.
	/// </summary>
	public class ConstructionElementsAvailabilityHandler : SingletonInitializationBehaviour<ConstructionElementsAvailabilityHandler>
	{
		public List<ConstructionElementConfig> OverrideAvailability { get; private set; }

		public void SetOverrideAvailability(List<ConstructionElementConfig> configs)
		{
			OverrideAvailability = configs;
		}
	}
}
