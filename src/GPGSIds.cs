/// <summary>
/// Four string constants in the global namespace, one per achievement, each holding the ID key for
/// a Google Play achievement.
/// </summary>
public static class GPGSIds {
    public const string achievement_sentewinner = "ACHIEVEMENT_SENTEWINNER_ID";
    public const string achievement_beginner = "ACHIEVEMENT_BEGINNER_ID";
    public const string achievement_lion_hunter = "ACHIEVEMENT_LION_HUNTER_ID";
    public const string achievement_gotewinner = "ACHIEVEMENT_GOTEWINNER_ID";
}
