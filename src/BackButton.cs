/// <summary>
/// The back button; holds the interface of what tells it whether to show.
/// </summary>
public class BackButton {
	public interface IVisibleButton {
		bool ButtonVisible { get; }
	}
}
