/*
 * Holds audio volumes, notification and tutorial toggles, digital input sensitivities and graphics
 * preset names as a protobuf contract, where each tag number identifies a field in serialized
 * data.
 */
using ProtoBuf;
using System.ComponentModel;

[ProtoContract, ProtoBufHeader("1.0")]
public class SerializedOptions
{
	/// <summary>
	/// DefaultValue matches the field initializer, so protobuf-net can leave a value of 1 out when
	/// writing and it still reads back as 1.
	/// </summary>
	[ProtoMember(1), DefaultValue(1f)]
	public float effectVolume = 1f;

	[ProtoMember(2), DefaultValue(1f)]
	public float musicVolume = 1f;

	[ProtoMember(3), DefaultValue(1f)]
	public float voiceVolume = 1f;

	[ProtoMember(10), DefaultValue(true)]
	public bool showNotifications = true;

	[ProtoMember(20), DefaultValue(true)]
	public bool tutorialsEnabled = true;

	[ProtoMember(30), DefaultValue(1f)]
	public float digitalCursorSensitivity = 1f;

	[ProtoMember(31), DefaultValue(1f)]
	public float digitalPanSensitivity = 1f;

	[ProtoMember(32), DefaultValue(1f)]
	public float digitalZoomSensitivity = 1f;

	[ProtoMember(40)]
	public string postFXPreset = "";

	[ProtoMember(50)]
	public string aASetting = "";

	[ProtoMember(60)]
	public string shadowPreset = "";

	[ProtoMember(70)]
	public string fpsPreset = "";
}
