/// <summary>
/// Tells whether a chapter text animates; the settings gear does not work while it does.
/// </summary>
public static class ChapterTextAnim {
	public static bool Animating;
}
