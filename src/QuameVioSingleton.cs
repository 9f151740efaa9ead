using UnityEngine;

/// <summary>
/// Makes the scene's one T reachable as Inst from the moment it wakes.
/// </summary>
public class QuameVioSingleton<T> : MonoBehaviour where T : QuameVioSingleton<T> {
	public static T Inst;

	protected virtual void Awake() {
		Inst = (T)this;
	}
}
