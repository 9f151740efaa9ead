/// <summary>
/// Holds which sister the player plays.
/// </summary>
public static class SisterSet {
	public static bool IsAmalie { get; private set; }

	public static void SetSister(bool amalie) {
		IsAmalie = amalie;
	}
}
