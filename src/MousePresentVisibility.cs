/*
 * Sets visibility true only while a mouse is present according to both Unity's input and Rewired's
 * first player.
 */
using CsvHelper.Configuration;
using CS.Essentials;
using Rewired;
using UI.ActionSchemeBasedUI;
using System.Collections;
using UnityEngine;

[CreateAssetMenu(menuName = "UX/Visibility/MousePresentVisibility", fileName = "MousePresentVisibility", order = 0)]
public class MousePresentVisibility : Visibility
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
		// Acts only on a change from the last applied state, so SetVisible runs just on
		// transitions.
		if (wasPresent != MousePresent)
		{
			OnServiceChanged();
		}
	}
    bool MousePresent => Input.mousePresent && player.controllers.hasMouse;
	
	protected override void OnServiceChanged()
	{
		base.OnServiceChanged();
		wasPresent = MousePresent;
		SetVisible(wasPresent);
	}
}
