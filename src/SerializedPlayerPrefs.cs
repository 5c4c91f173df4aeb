/*
 * Stores typed preferences as protobuf-serialized lists of key/value pairs, one list per value
 * type, with exists, get and set methods that scan the matching list linearly by key. Setters
 * delete the first pair with the key, then append the new pair, so an updated key moves to the
 * list end.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract, ProtoBufHeader("1.0")]
public class SerializedPlayerPrefs
{
	[ProtoMember(1)]
	public List<KeyValuePair<string, bool>> boolprefs = new List<KeyValuePair<string, bool>>();

	[ProtoMember(2)]
	public List<KeyValuePair<string, string>> stringprefs = new List<KeyValuePair<string, string>>();

	[ProtoMember(3)]
	public List<KeyValuePair<string, int>> intprefs = new List<KeyValuePair<string, int>>();

	[ProtoMember(4)]
	public List<KeyValuePair<string, float>> floatprefs = new List<KeyValuePair<string, float>>();

	/// <summary>
	/// Keys match through string.Equals, which compares ordinally and is case-sensitive.
	/// </summary>
	public bool BoolExists(string key)
	{
		return boolprefs.Exists (x => x.Key.Equals(key));
	}
	
	public bool StringExists(string key)
	{
		return stringprefs.Exists (x => x.Key.Equals(key));
	}
	
	public bool IntExists(string key)
	{
		return intprefs.Exists (x => x.Key.Equals(key));
	}
	
	public bool FloatExists(string key)
	{
		return floatprefs.Exists (x => x.Key.Equals(key));
	}

	/// <summary>
	/// A missing key yields false, the same as a stored false.
	/// </summary>
	public bool GetBool(string key)
	{
		if (BoolExists(key))
			return this.boolprefs.Find (x => x.Key.Equals(key)).Value;
		else
			return false;
	}
	
	public string GetString(string key)
	{
		if (!StringExists(key))
			return "";
		
		return this.stringprefs.Find (x => x.Key.Equals(key)).Value;
	}
	
	/// <summary>
	/// A missing key yields -1, which looks the same as a stored -1; call IntExists first when that
	/// difference matters.
	/// </summary>
	public int GetInt(string key)
	{
		if (!IntExists(key))
			return -1;
		
		return this.intprefs.Find (x => x.Key.Equals(key)).Value;
	}
	
	public float GetFloat(string key)
	{
		if (!FloatExists(key))
			return -1;
		
		return this.floatprefs.Find (x => x.Key.Equals(key)).Value;
	}

	public void SetBool(string key, bool value)
	{
		if (BoolExists(key)) {
			// Find returns the first pair with the key and Remove deletes the first equal pair;
			// for example, SetBool("a", true) then SetBool("a", false) leaves only ("a", false).
			boolprefs.Remove(boolprefs.Find(x => x.Key.Equals(key)));
		}

		boolprefs.Add(new KeyValuePair<string, bool>(key, value));
	}
	
	public void SetString(string key, string value)
	{
		if (StringExists(key)) {
			stringprefs.Remove(stringprefs.Find(x => x.Key.Equals(key)));
		}
		
		stringprefs.Add(new KeyValuePair<string, string>(key, value));
	}
	
	public void SetInt(string key, int value)
	{
		if (IntExists(key)) {
			intprefs.Remove(intprefs.Find(x => x.Key.Equals(key)));
		}
		
		intprefs.Add(new KeyValuePair<string, int>(key, value));
	}
	
	public void SetFloat(string key, float value)
	{
		if (FloatExists(key)) {
			floatprefs.Remove(floatprefs.Find(x => x.Key.Equals(key)));
		}
		
		floatprefs.Add(new KeyValuePair<string, float>(key, value));
	}
}
