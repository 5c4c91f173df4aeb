/*
 * Builds one scene where a single character binding named Selected drives several consumers: a
 * name text, an icon image, a main-color tint on an image, a sprite and a material, gender and
 * selection visibility, and a prefab instance. The binding is then switched from Rook to Vera to
 * null, and each consumer must follow. The lookup holding both characters and the Selected binding
 * are added before Start, so every consumer can find its source by name when the scene starts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CharacterUITests
{
	[Fact]
	public void CharacterUIFollowsTheBoundCharacter()
	{
		using var scene = new Scene();
		GameObject rookBody = new GameObject("RookBody"), veraBody = new GameObject("VeraBody");
		Host.MakePrefab(rookBody);
		Host.MakePrefab(veraBody);
		Sprite rookIcon = new Sprite(), veraIcon = new Sprite();
		// Only Rook gets a main color; Vera has none, and the test later expects her sprite color
		// to be gray.
		Character rook = Characters.Make("1", "Character_Rook_Name", Character.GenderEnum.Male).With(("_mainColor", new Color(1f, 0.5f, 0.25f, 1f)), ("_icon", rookIcon), ("_prefab", rookBody));
		Character vera = Characters.Make("2", "Character_Vera_Name", Character.GenderEnum.Female).With(("_icon", veraIcon), ("_prefab", veraBody));
		scene.Add("Lookup").AddComponent<AllCharactersLookup>().With(("characters", new List<Character> { rook, vera }));
		CharacterRootBinding selected = scene.Add("Selected").AddComponent<CharacterRootBinding>().With(("defaultCharacterId", "1"));
		GameObject ui = scene.Add("UI");
		Text name = ui.AddComponent<Text>();
		ui.AddComponent<CharacterNameText>().With(("sourceName", "Selected"));
		Image image = ui.AddComponent<Image>();
		ui.AddComponent<CharacterIconSetter_UI_Image>().With(("characterBindingName", "Selected"));
		var half = new Color(0.5f, 1f, 1f, 1f);
		// The image color is expected to be the main color times this multiplier, channel by
		// channel: (1, 0.5, 0.25, 1) × (0.5, 1, 1, 1) gives (0.5, 0.5, 0.25, 1).
		ui.AddComponent<CharacterMainColorSetter_UI_Image>().With(("SourceName", "Selected"), ("multiplyColor", half));
		SpriteRenderer sprite = ui.AddComponent<SpriteRenderer>();
		ui.AddComponent<CharacterMainColorSetter_Sprite>().With(("SourceName", "Selected"));
		var material = new Material();
		GameObject tinted = scene.Add("Tinted");
		Renderer renderer = tinted.AddComponent<Renderer>();
		// The shared material is kept so the test can check that tinting changes only the
		// renderer's own material instance.
		renderer.sharedMaterials = new[] { material };
		tinted.AddComponent<CharacterMainColorSetter_MaterialTintColor>().With(("SourceName", "Selected"));
		GameObject female = scene.Add("Female");
		female.AddComponent<CharacterGenderVisibility>().With(("sourceName", "Selected"), ("visibleOn", new List<Character.GenderEnum> { Character.GenderEnum.Female }));
		GameObject item = scene.Add("Item");
		// This item is bound to character 2, so its child content shows only while Selected holds
		// that same character.
		item.AddComponent<CharacterRootBinding>().With(("defaultCharacterId", "2"));
		GameObject itemSelected = scene.Add("ItemSelected", item);
		itemSelected.AddComponent<CharacterSelectedVisibility>().With(("matchSourceName", "Selected"));
		GameObject body = scene.Add("Body");
		var instantiator = body.AddComponent<CharacterPrefabInstantiator>().With(("characterBindingName", "Selected"));
		GameObject femaleContent = scene.Add("Content", female), selectedContent = scene.Add("Content", itemSelected);
		scene.Start();

		Assert.Equal(("Rook", rookIcon), (name.text, image.sprite));
		Assert.Equal((new Color(0.5f, 0.5f, 0.25f, 1f), new Color(1f, 0.5f, 0.25f, 1f)), (image.color, sprite.color));
		Assert.Equal(new Color(1f, 0.5f, 0.25f, 1f), renderer.materials[0].GetColor("_Color"));
		// The shared material keeps its default color.
		Assert.Equal(default, material.GetColor("_Color"));
		// Rook is male and differs from the item's character 2, so both contents start hidden.
		Assert.Equal((false, false), (femaleContent.activeSelf, selectedContent.activeSelf));
		// Exactly one clone of the selected character's prefab sits under Body.
		Assert.Equal(new[] { "RookBody(Clone)" }, body.transform.Cast<Transform>().Select(t => t.name));

		selected.SetImmediate(vera);
		Assert.Equal(("Vera", veraIcon, Color.gray), (name.text, image.sprite, sprite.color));
		Assert.Equal((true, true), (femaleContent.activeSelf, selectedContent.activeSelf));
		Assert.Equal(new[] { "VeraBody(Clone)" }, body.transform.Cast<Transform>().Select(t => t.name));
		// Turning the instantiator off and on again must not leave a second clone.
		instantiator.enabled = false;
		instantiator.enabled = true;
		Assert.Equal(new[] { "VeraBody(Clone)" }, body.transform.Cast<Transform>().Select(t => t.name));

		selected.SetImmediate(null);
		// With no character the name clears and both contents hide, but the image keeps Vera's
		// icon.
		Assert.Equal(("", veraIcon, false, false), (name.text, image.sprite, femaleContent.activeSelf, selectedContent.activeSelf));
		// Disabling the instantiator while nothing is bound leaves Body with no children.
		instantiator.enabled = false;
		Assert.Empty(body.transform);
	}
}
