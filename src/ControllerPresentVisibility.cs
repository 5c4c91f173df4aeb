/*
 * Sets visibility true only while a joystick is connected, as reported both by Unity's input
 * system and by Rewired's first player.
 */
using CsvHelper.Configuration;
using CS.Essentials;
using Rewired;
using UI.ActionSchemeBasedUI;
using System.Collections;
using UnityEngine;

[CreateAssetMenu(menuName = "UX/Visibility/ControllerPresentVisibility", fileName = "ControllerPresentVisibility", order = 0)]
public class ControllerPresentVisibility : Visibility
{
	bool wasPresent;
	Player player;

	protected override IEnumerable AwakeEx()
	{
		yield return base.AwakeEx();
		player = ReInput.players.GetPlayer(0);
	}
	
	void Update()
	{
		// Refreshes only when presence differs from the last applied value, so connecting or
		// removing a controller updates visibility.
		if (wasPresent != ControllerPresent)
		{
			OnServiceChanged();
		}
	}
    bool ControllerPresent => Input.GetJoystickNames().Length > 0 && player.controllers.joystickCount > 0;
	
	protected override void OnServiceChanged()
	{
		base.OnServiceChanged();
		wasPresent = ControllerPresent;
		SetVisible(wasPresent);
	}
}
