using UnityEngine;

/// <summary>
/// Small colour helpers.
/// </summary>
public static class QuameVioMath {
	public static Color A(this Color color, float alpha) {
		color.a = alpha;
		return color;
	}
}
