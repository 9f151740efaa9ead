/// <summary>
/// Holds the languages the texts come in and the one that is shown.
/// </summary>
public static class LanguageSet {
	public enum Language { English, Danish }

	public static readonly Language[] ActiveLanguages = { Language.English, Language.Danish };
	public static Language Current;

	public static void SetLanguage(Language language) {
		Current = language;
	}

	public static bool IsActive(Language language) {
		return Current == language;
	}
}
