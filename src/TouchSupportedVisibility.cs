/*
 * Visibility follows Unity's touchSupported flag and is reapplied on each service change; unlike
 * the mouse and controller variants, it does not poll.
 */
using CsvHelper.Configuration;
using CS.Essentials;
using UI.ActionSchemeBasedUI;
using UnityEngine;

[CreateAssetMenu(menuName = "UX/Visibility/TouchSupportedVisibility", fileName = "TouchSupportedVisibility", order = 0)]
public class TouchSupportedVisibility : Visibility
{
	protected override void OnServiceChanged()
	{
		base.OnServiceChanged();
		SetVisible(Input.touchSupported);
	}
}
