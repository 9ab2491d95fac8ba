/// <summary>
/// The four playing-card suits.
/// </summary>
public enum CardSuit
{
    Club,
    Diamond,
    Heart,
    Spade
}
