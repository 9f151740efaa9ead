// Stand-in for the Wwise sound engine: no sound, it prints the events posted and remembers them
// and the RTPC values set.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Posts events (printed, kept in order) and sets RTPCs (last value per name).</summary>
public static class AkSoundEngine {
	public static readonly List<string> Events = new List<string>();
	public static readonly Dictionary<string, float> RTPCs = new Dictionary<string, float>();

	/// <summary>Prints "event (object name)"; returns a playing id.</summary>
	public static uint PostEvent(string eventName, GameObject gameObject) {
		Console.WriteLine(eventName + " (" + (gameObject == null ? "null" : gameObject.name) + ")");
		Events.Add(eventName);
		return (uint)Events.Count;
	}

	public static void SetRTPCValue(string name, float value, GameObject gameObject) {
		RTPCs[name] = value;
	}
}
