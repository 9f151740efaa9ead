using UnityEngine;

/// <summary>
/// Hands the game's sound events and RTPC values to the Wwise sound engine.
/// </summary>
public class AudioManager : Singleton<AudioManager> {
	public void TriggerEvent(string eventName, GameObject target) {
		AkSoundEngine.PostEvent(eventName, target);
	}

	public void SetRTPC(string rtpcName, float value, GameObject target) {
		AkSoundEngine.SetRTPCValue(rtpcName, value, target);
	}
}
