/// <summary>
/// Tells whether a cut scene plays; input is blocked while it does.
/// </summary>
public static class CutScene {
	public static bool IsPlaying;
}
