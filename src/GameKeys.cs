/// <summary>
/// Holds shared static strings: the PlayerPrefs keys that HomeController reads and writes for
/// score, level, sound, help and ad-removal state, two symbol strings, and a theme index that
/// starts at -1.
/// </summary>
public static class GameKeys
{
	public static string kPlus = "x";
	public static string kMinus = "÷";
    public static string kPrefScore = "score";
    public static string kIsRemoveAdPurchased = "IsRemoveAdPurchased";
    public static string kLevelReached = "LevelReached";
    public static string kLeaderBoardRank = "LeaderBoardRank";
    public static string kCombinationComplete = "CombinationComplete";
    public static string kPrefSoundOn = "PrefSoundOn";
    public static string kPrefShowHelp = "kPrefShowHelp";
    public static string kPrefGameCount = "GameCount";
    public static string kPrefLoadedLevel = "LoadedLevel";

    public static int currentThemeIndex = -1;
}
