using System;
using Rewired;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests that use it run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A scene built inactive under one root, activated and run for frames as the engine would, and
/// destroyed with the devices reset after the test.
/// </summary>
public sealed class Scene : IDisposable
{
	readonly GameObject root = new GameObject("Scene");

	public Scene()
	{
		root.SetActive(false);
	}

	public GameObject Add(string name, GameObject parent = null)
	{
		var gameObject = new GameObject(name);
		gameObject.transform.SetParent((parent ?? root).transform);
		return gameObject;
	}

	public void Start()
	{
		root.SetActive(true);
		Run(3);
	}

	public static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Host.RunFrame();
		}
	}

	public void Dispose()
	{
		UnityEngine.Object.DestroyImmediate(root);
		Input.joystickNames = new string[0];
		Input.mousePresent = Input.touchSupported = false;
		ReInput.players.GetPlayer(0).controllers.joystickCount = 0;
		ReInput.players.GetPlayer(0).controllers.hasMouse = false;
	}
}

public static class Inspector
{
	/// <summary>
	/// Sets serialized fields by name, as the inspector does, and gives the target back.
	/// </summary>
	public static T With<T>(this T target, params (string field, object value)[] fields)
	{
		foreach (var (field, value) in fields)
		{
			Host.Set(target, field, value);
		}
		return target;
	}
}
