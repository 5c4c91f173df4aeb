/*
 * Checks input-driven UI, character data and service injection. Visibility components show or hide
 * the Content child under their object. Here they follow both the Rewired player's controllers and
 * Unity's Input flags, and a confirmation button picks the sprite and material that match the
 * active device type. Characters are looked up by id, bound to named roots and named from their
 * key. A consumer whose named source appears after Start gets wired once the source exists, and a
 * missing required service is reported on standard error.
 */
using System.Collections.Generic;
using CS.GameSDK.InputReader;
using CS.GameSDK.PlayerInput.Rewired;
using GALDAVIA.TacticalMode;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InterfaceTests
{
	/// <summary>
	/// Visibility toggles its object's children, so each state is read from this child.
	/// </summary>
	static GameObject Content(Scene scene, GameObject parent) => scene.Add("Content", parent);

	[Fact]
	public void InputSchemeVisibilitiesFollowTheDevices()
	{
		using var scene = new Scene();
		GameObject pad = scene.Add("Pad"), mouse = scene.Add("Mouse"), noMouse = scene.Add("NoMouse"), touch = scene.Add("Touch");
		pad.AddComponent<ControllerPresentVisibility>();
		mouse.AddComponent<MousePresentVisibility>();
		// Inverted, so its content shows exactly when the plain mouse visibility hides its own.
		noMouse.AddComponent<MousePresentVisibility>().With(("invert", true));
		touch.AddComponent<TouchSupportedVisibility>();
		GameObject[] content = { Content(scene, pad), Content(scene, mouse), Content(scene, noMouse), Content(scene, touch) };
		Input.touchSupported = true;
		Input.joystickNames = new[] { "Pad" };
		Input.mousePresent = true;
		scene.Start();

		// Unity's Input reports a pad and a mouse, yet both of those contents stay hidden while
		// the player has no controllers; touch content needs only touchSupported.
		Assert.Equal(new[] { false, false, true, true }, System.Array.ConvertAll(content, c => c.activeSelf));

		Player player = ReInput.players.GetPlayer(0);
		player.controllers.joystickCount = 1;
		player.controllers.hasMouse = true;
		Scene.Run(1);
		// Once the player holds a joystick and a mouse, the pad and mouse contents show and the
		// inverted one hides.
		Assert.Equal(new[] { true, true, false }, new[] { content[0].activeSelf, content[1].activeSelf, content[2].activeSelf });

		Input.joystickNames = new string[0];
		Scene.Run(1);
		// The pad content also needs a name in Input.joystickNames: with the player's joystick
		// still counted, an empty list hides it again.
		Assert.False(content[0].activeSelf);
	}

	[Fact]
	public void ConfirmationButtonShowsTheActionSpriteOfTheDevice()
	{
		using var scene = new Scene();
		Sprite pad = new Sprite(), keys = new Sprite(), old = new Sprite();
		Material padMaterial = new Material(), keysMaterial = new Material();
		scene.Add("Sprites").AddComponent<ControllerButtonSpriteManager>().With(("actionSprites", new List<ControllerButtonSpriteManager.ActionSprites>
		{
			new ControllerButtonSpriteManager.ActionSprites { action = "Confirm", gamepadSprite = pad, gamepadMaterial = padMaterial, keyboardMouseSprite = keys, keyboardMouseMaterial = keysMaterial },
		}));
		GameObject confirm = scene.Add("Confirm"), blank = scene.Add("Blank");
		confirm.AddComponent<RewiredButton_ConfirmationPattern>().With(("action", "Confirm"));
		blank.AddComponent<RewiredButton_ConfirmationPattern>().With(("action", " "));
		Image Button(GameObject pattern)
		{
			GameObject button = scene.Add("Button", pattern);
			Image image = button.AddComponent<Image>();
			image.sprite = old;
			button.AddComponent<RewiredButton_ConfirmationPatternButtonSprite>();
			return image;
		}
		Image confirmImage = Button(confirm), blankImage = Button(blank);
		// One joystick makes the gamepad sprite and material the ones chosen.
		ReInput.players.GetPlayer(0).controllers.joystickCount = 1;
		scene.Start();

		Assert.Equal((pad, padMaterial), (confirmImage.sprite, confirmImage.material));
		// A blank action matches no entry, so the image keeps its old sprite and gets no material.
		Assert.Equal((old, null), (blankImage.sprite, blankImage.material));
	}

	[Fact]
	public void CharactersAreLookedUpBoundAndNamed()
	{
		using var scene = new Scene();
		Character rook = Characters.Make("1", "Character_Rook_Name", Character.GenderEnum.Male);
		Character vera = Characters.Make("2", "Unknown_Key", Character.GenderEnum.Female).With(("_skills", new List<AWaypointAction.WaypointActionType> { AWaypointAction.WaypointActionType.Jump }));
		AllCharactersLookup lookup = scene.Add("Lookup").AddComponent<AllCharactersLookup>().With(("characters", new List<Character> { rook, vera }));
		CharacterRootBinding bound = scene.Add("Bound").AddComponent<CharacterRootBinding>().With(("defaultCharacterId", "2"));
		CharacterRootBinding blank = scene.Add("Blank").AddComponent<CharacterRootBinding>().With(("defaultCharacterId", ""));
		scene.Start();

		// An id with no character gives null.
		Assert.Equal((rook, vera, null), (lookup.GetCharacter("1"), lookup.GetCharacter("2"), lookup.GetCharacter("3")));
		Assert.Equal(vera, bound.Data);
		Assert.False(blank.IsBound);
		// The unknown key is expected back unchanged as the name.
		Assert.Equal(("Rook", "Unknown_Key"), (rook.Name, vera.Name));
		// Move counts as skilled even though Rook lists no skills; Jump counts only when it is
		// listed, as for Vera.
		Assert.True(rook.IsSkilled(AWaypointAction.WaypointActionType.Move));
		Assert.False(rook.IsSkilled(AWaypointAction.WaypointActionType.Jump));
		Assert.True(vera.IsSkilled(AWaypointAction.WaypointActionType.Jump));
	}
}

public static class Characters
{
	/// <summary>
	/// Creates a character asset and sets its id, name key and gender fields by name.
	/// </summary>
	public static Character Make(string id, string nameKey, Character.GenderEnum gender)
	{
		return ScriptableObject.CreateInstance<Character>().With(("_id", id), ("_nameKey", nameKey), ("_gender", gender));
	}
}

public class ServiceTests
{
	[Fact]
	public void ServiceThatAppearsLaterIsInjectedAndAMissingRequiredOneIsLogged()
	{
		// Standard error is redirected during Start so the logged error can be checked, and it is
		// restored before any assertion.
		var errors = new System.IO.StringWriter();
		System.IO.TextWriter standardError = System.Console.Error;
		System.Console.SetError(errors);
		using var scene = new Scene();
		GameObject ui = scene.Add("UI");
		Text name = ui.AddComponent<Text>();
		ui.AddComponent<CharacterNameText>().With(("sourceName", "Late"));
		scene.Add("Counters").AddComponent<GALDAVIA.Entities.PhysicsEntitiesCounter_Zombies>();
		scene.Start();
		System.Console.SetError(standardError);

		Assert.Contains("Error: PhysicsEntitiesCounter_Zombies on Counters: no service PhysicsEntitiesRegistry", errors.ToString());
		// The Late source does not exist yet, so the name stays empty.
		Assert.Equal("", name.text);
		var late = scene.Add("Late").AddComponent<CS.Essentials.RootBinding<Character>>();
		late.SetImmediate(Characters.Make("1", "Character_Rook_Name", Character.GenderEnum.Male));
		// Two frames let the consumer find the newly added binding and read its character.
		Scene.Run(2);
		Assert.Equal("Rook", name.text);
	}
}
