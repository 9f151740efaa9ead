/// <summary>
/// The calendar's TextManager: the dates in their places count (TriggerDate).
/// </summary>
public class CalendarManager : TextManager {
}
