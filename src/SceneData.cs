using System.Collections.Generic;
using ProtoBuf.UnityDataTypes;

/// <summary>
/// The objects of a scene file. CSSerializerSerializer is the contract of these classes.
/// </summary>
public class SceneData
{
	public List<SceneDataPrefab> sceneObjects;
}

/// <summary>
/// Written before a scene's data: its byte count and checksum, and the level's metadata.
/// </summary>
public class SceneDataHeader
{
	public enum Version
	{
		Version1 = 1,
	}

	public Version version;
	public int dataByteCount;
	public int dataCheckSum;
	public List<KeyValuePair<string, string>> metaData;
}

public class SceneDataPrefab
{
	public string prefabName;
	public string displayName;
	public float3 position;
	public float3 rotation;
	public float3 scale;
	public List<SceneDataPrefabComponent> prefabComponentsWithSerializedFields;
	public List<SceneDataPrefab> childPrefabs;
}

public class SceneDataPrefabComponent
{
	public string internalComponentPath;
	public List<SceneDataPrefabComponentField> serializedComponentFields;
}

public class SceneDataPrefabComponentField
{
	public int internalFieldID;
	public byte[] fieldData;
	public bool isEditorField;
}
