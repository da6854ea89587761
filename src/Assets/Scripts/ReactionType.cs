/// <summary>
/// Three reaction kinds; Neutral is 0, so it is the default value.
/// </summary>
public enum ReactionType{
    Neutral,
    Happy,
    Sad
}
