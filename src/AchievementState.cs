/// <summary>
/// Lists four states an achievement can be in, including collected but not yet claimed.
/// </summary>
public enum AchievementState { NotColected, CollectedButNotClaimed, Claimed, UpdatedInList }
