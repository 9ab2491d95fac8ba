/// <summary>
/// The player's guess: next card higher or lower.
/// </summary>
public enum HiLoChoice
{
    High,
    Low
}
