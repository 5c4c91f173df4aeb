using System;
using System.Collections.Generic;
using System.Linq;
using CS.Essentials;
using Rewired;
using UnityEngine;

namespace CS.GameSDK.InputReader
{
	/// <summary>
	/// The button sprites of the input actions, for a gamepad and for keyboard and mouse.
	/// </summary>
	public class ControllerButtonSpriteManager : SingletonInitializationBehaviour<ControllerButtonSpriteManager>
	{
		[Serializable]
		public class ActionSprites
		{
			public string action;
			public Sprite gamepadSprite;
			public Material gamepadMaterial;
			public Sprite keyboardMouseSprite;
			public Material keyboardMouseMaterial;
		}

		public struct SpriteResult
		{
			public Sprite sprite;
			public Material spriteMaterial;
		}

		[SerializeField]
		private List<ActionSprites> actionSprites = new List<ActionSprites>();

		/// <summary>
		/// The action's sprite as the player's devices show it (player 0 when null): the gamepad's
		/// while the player has a joystick. Nothing for an action without sprites.
		/// </summary>
		public static SpriteResult GetSprite(string actionName, Player player)
		{
			player = player ?? ReInput.players.GetPlayer(0);
			ActionSprites sprites = instance.actionSprites.FirstOrDefault(s => s.action == actionName);
			if (sprites == null)
			{
				return default;
			}
			return player.controllers.joystickCount > 0
				? new SpriteResult { sprite = sprites.gamepadSprite, spriteMaterial = sprites.gamepadMaterial }
				: new SpriteResult { sprite = sprites.keyboardMouseSprite, spriteMaterial = sprites.keyboardMouseMaterial };
		}
	}
}
