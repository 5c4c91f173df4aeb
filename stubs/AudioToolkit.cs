// Stand-in for the sound engine, CS.AudioToolkit (it can't be had here): nothing is heard. It keeps
// every audio object that it plays, with its item and position, so the host can see what sounds.
using System.Collections.Generic;
using UnityEngine;

namespace CS.AudioToolkit
{
	public class AudioObject
	{
		public string item;
		public Vector3 position;
		public Transform parent;
		public bool isPlaying = true;
		public float pitch = 1f;
		public float volume = 1f;

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public static class AudioController
	{
		public static readonly List<AudioObject> played = new List<AudioObject>();

		public static AudioObject Play(string audioID, Transform parentObj) => Play(audioID, parentObj.position, parentObj);

		public static AudioObject Play(string audioID, Vector3 worldPosition, Transform parentObj)
		{
			var audioObject = new AudioObject { item = audioID, position = worldPosition, parent = parentObj };
			played.Add(audioObject);
			return audioObject;
		}
	}
}
