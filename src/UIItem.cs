/// <summary>
/// Item UI; SwipingAllowed false turns off the scroll wheel of the swipe camera.
/// </summary>
public class UIItem {
	public static bool SwipingAllowed = true;
}
