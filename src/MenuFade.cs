using System.Collections;
using UnityEngine;

/// <summary>
/// Fades its sprite in to full black before a level loads.
/// </summary>
public class MenuFade : QuameVioSingleton<MenuFade> {
	public IEnumerator FadeOutAnim() {
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		sprite.enabled = true;

		float t = 0;

		while (t < 1) {
			t += Time.deltaTime * 2;

			sprite.color = new Color(0, 0, 0, Mathf.SmoothStep(0, 1, t));

			yield return null;
		}
	}
}
