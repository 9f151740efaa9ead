using UnityEngine;

/// <summary>
/// Plays and pauses the ParticleSystem on this object.
/// </summary>
public class PlayPause : MonoBehaviour {
	public void Play() {
		GetComponent<ParticleSystem>().Play();
	}

	public void Pause() {
		GetComponent<ParticleSystem>().Pause();
	}
}
