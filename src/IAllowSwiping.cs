/// <summary>
/// Says whether the swipe camera may move now (VerticalSwipeCam.SetSwipeAllow).
/// </summary>
public interface IAllowSwiping {
	bool CanSwipe();
}
