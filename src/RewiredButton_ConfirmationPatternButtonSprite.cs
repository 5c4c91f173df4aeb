/*
 * Sets an Image's sprite and material to the glyph that the controller sprite manager returns for
 * the injected confirmation pattern's action.
 */
using Rewired;
using System.Collections;
using CS.Essentials;
using CS.GameSDK;
using CS.GameSDK.InputReader;
using CS.GameSDK.PlayerInput.Rewired;
using UI.ActionSchemeBasedUI;
using UnityEngine;
using UnityEngine.UI;

public class RewiredButton_ConfirmationPatternButtonSprite : InitializationBehaviour
{
	Image img;
    
    [Injected]
    RewiredButton_ConfirmationPattern rewiredButtonConfirmationPattern;

	protected override IEnumerable AwakeEx()
	{
		yield return WaitAll(
			base.AwakeEx(),
			GetService(out rewiredButtonConfirmationPattern)
		);
        
		img = GetComponent<Image>();
	}

	protected override void OnServiceChanged()
	{
		base.OnServiceChanged();
		// A blank or whitespace-only action leaves the current sprite and material as they are.
		if (string.IsNullOrWhiteSpace(rewiredButtonConfirmationPattern.Action)) return;
		
		var result = ControllerButtonSpriteManager.GetSprite(rewiredButtonConfirmationPattern.Action, null);
        
		// Sprite and material are assigned together, so the glyph is drawn with its matching
		// material.
		img.sprite = result.sprite;
		img.material = result.spriteMaterial;
	}
}
