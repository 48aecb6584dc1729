/// <summary>
/// Pairs a card type with a list of cards.
/// </summary>
public struct AllPokerInfo
{
    public CardType Rtype;
    public BetterList<Pokercard> Rcardlist;
}
