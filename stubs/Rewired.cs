// Stand-in for the Rewired input library (it can't be had here): players whose controllers report
// the joysticks and mouse that the host has set, none by default.
using System.Collections.Generic;

namespace Rewired
{
	public static class ReInput
	{
		public static readonly PlayerHelper players = new PlayerHelper();

		public class PlayerHelper
		{
			readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

			public Player GetPlayer(int playerId)
			{
				if (!byId.TryGetValue(playerId, out Player player))
				{
					byId[playerId] = player = new Player();
				}
				return player;
			}
		}
	}

	public class Player
	{
		public readonly ControllerHelper controllers = new ControllerHelper();

		public class ControllerHelper
		{
			public int joystickCount { get; set; }

			public bool hasMouse { get; set; }
		}
	}
}
