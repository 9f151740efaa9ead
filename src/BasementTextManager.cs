/// <summary>
/// The basement's TextManager (TriggerActivateSound counts on it).
/// </summary>
public class BasementTextManager : TextManager {
}
