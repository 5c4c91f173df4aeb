using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.UnityDataTypes;
using UnityEngine;
using Object = UnityEngine.Object;

namespace CS.Serializer
{
	/// <summary>
	/// Reads scene files from StreamingAssets: a SceneDataHeader with a Base128 length prefix, then
	/// the SceneData bytes, whose length and checksum the header holds.
	/// </summary>
	public static class CSSceneLoader
	{
		private static readonly CSSerializerSerializer model = new CSSerializerSerializer();

		public static int CheckSum(byte[] data)
		{
			int sum = 17;
			foreach (byte b in data)
			{
				sum = unchecked(sum * 31 + b);
			}
			return sum;
		}

		public static SceneDataHeader ReadHeader(Stream stream)
		{
			return (SceneDataHeader)model.DeserializeWithLengthPrefix(stream, null, typeof(SceneDataHeader), PrefixStyle.Base128, 0);
		}

		/// <summary>
		/// Makes the scene's objects from their prefabs, with their saved places and values, and
		/// tells the listeners among them. A file whose data does not match its header is refused
		/// and nothing is made.
		/// </summary>
		public static List<GameObject> Load(string sceneFileName, bool playing)
		{
			var made = new List<GameObject>();
			SceneData scene;
			using (var stream = File.OpenRead(Path.Combine(Application.streamingAssetsPath, sceneFileName)))
			{
				SceneDataHeader header = ReadHeader(stream);
				byte[] data = new byte[stream.Length - stream.Position];
				stream.ReadExactly(data);
				if (data.Length != header.dataByteCount || CheckSum(data) != header.dataCheckSum)
				{
					Debug.LogError($"Scene file {sceneFileName} does not match its header");
					return made;
				}
				scene = (SceneData)model.Deserialize(new MemoryStream(data), null, typeof(SceneData));
			}
			foreach (SceneDataPrefab prefab in scene.sceneObjects ?? new List<SceneDataPrefab>())
			{
				made.Add(Make(prefab, null, playing));
			}
			var listeners = made.SelectMany(Hierarchy).SelectMany(o => o.GetComponents<ICSSceneDeserializationListener>()).ToList();
			listeners.ForEach(listener => listener.OnObjectDeserialized(playing));
			listeners.ForEach(listener => listener.OnSceneDeserialized(playing));
			return made;
		}

		private static IEnumerable<GameObject> Hierarchy(GameObject root)
		{
			return new[] { root }.Concat(root.transform.Cast<Transform>().SelectMany(child => Hierarchy(child.gameObject)));
		}

		private static GameObject Make(SceneDataPrefab data, Transform parent, bool playing)
		{
			GameObject obj = Object.Instantiate(Resources.Load<GameObject>(data.prefabName), parent);
			obj.name = data.displayName;
			if (data.position != null)
			{
				obj.transform.position = Vector(data.position);
			}
			if (data.rotation != null)
			{
				obj.transform.rotation = Quaternion.Euler(Vector(data.rotation));
			}
			if (data.scale != null)
			{
				obj.transform.localScale = Vector(data.scale);
			}
			foreach (SceneDataPrefabComponent component in data.prefabComponentsWithSerializedFields ?? new List<SceneDataPrefabComponent>())
			{
				Fill(Find(obj, component.internalComponentPath), component, playing);
			}
			foreach (SceneDataPrefab child in data.childPrefabs ?? new List<SceneDataPrefab>())
			{
				Make(child, obj.transform, playing);
			}
			return obj;
		}

		private static Vector3 Vector(float3 value)
		{
			return new Vector3(value.x, value.y, value.z);
		}

		/// <summary>
		/// The path is the child path from the prefab's root, then the component's type name.
		/// </summary>
		private static Component Find(GameObject root, string path)
		{
			string[] parts = path.Split('/');
			Transform t = root.transform;
			foreach (string childName in parts.Take(parts.Length - 1))
			{
				t = t.Cast<Transform>().First(child => child.name == childName);
			}
			return t.gameObject.GetComponents<Component>()
				.First(c => c.GetType().Name == parts[parts.Length - 1] && c.GetType().IsDefined(typeof(SerializeWithSceneAttribute), true));
		}

		/// <summary>
		/// Writes each field's data, in protobuf-net's format for the member's type, into the member
		/// whose [SerializeDataWithScene] order is its id; editor fields are left out in play.
		/// </summary>
		private static void Fill(Component component, SceneDataPrefabComponent data, bool playing)
		{
			var members = new List<MemberInfo>();
			for (Type t = component.GetType(); t != null; t = t.BaseType)
			{
				members.AddRange(t.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.IsDefined(typeof(SerializeDataWithSceneAttribute))));
			}
			foreach (SceneDataPrefabComponentField field in data.serializedComponentFields ?? new List<SceneDataPrefabComponentField>())
			{
				if (playing && field.isEditorField)
				{
					continue;
				}
				MemberInfo member = members.First(m => m.GetCustomAttribute<SerializeDataWithSceneAttribute>().Order == field.internalFieldID);
				Type type = member is FieldInfo typed ? typed.FieldType : ((PropertyInfo)member).PropertyType;
				object value = RuntimeTypeModel.Default.Deserialize(new MemoryStream(field.fieldData ?? new byte[0]), null, type);
				if (member is FieldInfo fieldInfo)
				{
					fieldInfo.SetValue(component, value);
				}
				else
				{
					((PropertyInfo)member).SetValue(component, value);
				}
			}
		}
	}
}
