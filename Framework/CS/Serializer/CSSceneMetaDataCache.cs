using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace CS.Serializer
{
	/// <summary>
	/// The metadata of scene files, read once from their headers and kept.
	/// </summary>
	public static class CSSceneMetaDataCache
	{
		private static readonly Dictionary<string, List<KeyValuePair<string, string>>> cache = new Dictionary<string, List<KeyValuePair<string, string>>>();

		/// <summary>
		/// The scene file's metadata, null when the file can't be read. It is read at once, so
		/// onResult, for a result that comes later, is not called.
		/// </summary>
		public static List<KeyValuePair<string, string>> GetMetaData(string sceneFileName, Action<string, List<KeyValuePair<string, string>>> onResult)
		{
			if (!cache.TryGetValue(sceneFileName, out List<KeyValuePair<string, string>> meta))
			{
				try
				{
					using (var stream = File.OpenRead(Path.Combine(Application.streamingAssetsPath, sceneFileName)))
					{
						meta = CSSceneLoader.ReadHeader(stream)?.metaData ?? new List<KeyValuePair<string, string>>();
					}
				}
				catch (Exception e) when (e is IOException || e is ProtoBuf.ProtoException || e is UnauthorizedAccessException)
				{
					return null;
				}
				cache[sceneFileName] = meta;
			}
			return meta;
		}
	}
}
