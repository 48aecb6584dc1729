/*
 * Evaluates poker hands of two to seven cards. convertPoker turns a two-character code into a card
 * with a suit number and a rank. classifyPokers runs the pattern finders, keeps the strongest
 * pattern found in poker order, and returns its type together with the cards that make it. Every
 * finder except getStraightFlush sorts the list it is given in place, by rank high to low or, for
 * flushes, by suit, and then compares neighbouring cards, so the caller's list is reordered.
 * Because each finder re-sorts first, their order does not change the results. An empty list from
 * a finder means the pattern is absent.
 */
using System;
using System.Collections.Generic;
using SLua;
using UnityEngine;


public class PokerManager : MonoBehaviour
{
    /// <summary>
    /// Reads a code such as "3K": the first character is parsed as the suit number (Type 3), the
    /// second gives the rank (Num 13), and Sname becomes "gt_3K". Rank '1' is the ace, scored 14 so
    /// it sorts above K, and 'T' is 10. A rank character not listed leaves Num unset, a non-digit
    /// first character makes Int32.Parse throw, and a code shorter than two characters throws on
    /// the index.
    /// </summary>
    public static Pokercard convertPoker(string info)
    {
        Pokercard poker = new Pokercard();
        poker.Sname = "gt_" + info;
        poker.Type = Int32.Parse(info[0].ToString());
        switch (info[1])
        {
            case '1':
                poker.Num = 14;
                break;
            case '2':
                poker.Num = 2;
                break;
            case '3':
                poker.Num = 3;
                break;
            case '4':
                poker.Num = 4;
                break;
            case '5':
                poker.Num = 5;
                break;
            case '6':
                poker.Num = 6;
                break;
            case '7':
                poker.Num = 7;
                break;
            case '8':
                poker.Num = 8;
                break;
            case '9':
                poker.Num = 9;
                break;
            case 'T':
                poker.Num = 10;
                break;
            case 'J':
                poker.Num = 11;
                break;
            case 'Q':
                poker.Num = 12;
                break;
            case 'K':
                poker.Num = 13;
                break;
        }

        return poker;
    }

    //decide the max-card type and get the relative card list
    public static AllPokerInfo classifyPokers(BetterList<Pokercard> pokers)
    {
        AllPokerInfo result = new AllPokerInfo();
        BetterList<Pokercard> high = new BetterList<Pokercard>();
        BetterList<Pokercard> onepair = new BetterList<Pokercard>();
        BetterList<Pokercard> twopairs = new BetterList<Pokercard>();
        BetterList<Pokercard> threekind = new BetterList<Pokercard>();
        BetterList<Pokercard> straight = new BetterList<Pokercard>();
        BetterList<Pokercard> flush = new BetterList<Pokercard>();
        BetterList<Pokercard> fullhouse = new BetterList<Pokercard>();
        BetterList<Pokercard> fourkind = new BetterList<Pokercard>();
        BetterList<Pokercard> straightflush = new BetterList<Pokercard>();
        high.Clear();
        onepair.Clear();
        twopairs.Clear();
        threekind.Clear();
        straight.Clear();
        flush.Clear();
        fullhouse.Clear();
        fourkind.Clear();
        straightflush.Clear();

        // Only hands of 2 to 7 cards are evaluated. Any other count logs each card and returns the
        // result as newly created, with no type or list assigned.
        if (pokers.size > 7 || pokers.size < 2)
        {
			//for test
            for(int index = 0; index < pokers.size; index++)
            {
                Debug.Log(pokers[index].Sname+",t:"+pokers[index].Type+",n:"+pokers[index].Num);
            }

            Debug.Log("Poker is wrong ");
            return result;
        }

        // Each case tries only the patterns its card count can hold, checking from strongest to
        // weakest; the first non-empty list wins.
        switch (pokers.size)
        {
            case 2:
                {
                    onepair = getOnePair(pokers);
                    high = getHighPoker(pokers);

                    if (onepair.size != 0)
                    {
                        result.Rtype = CardType.CT_ONEPAIR;
                        result.Rcardlist = onepair;
                    }
                    else
                    {
                        result.Rtype = CardType.CT_HIGHCARD;
                        result.Rcardlist = high;
                    }
                }
                break;
            //三张
            case 3:
                {
                    threekind = getThreeofKind(pokers);
                    onepair = getOnePair(pokers);
                    high = getHighPoker(pokers);

                    if (threekind.size != 0)
                    {
                        result.Rtype = CardType.CT_THREEOFKIND;
                        result.Rcardlist = threekind;
                    }
                    else if (onepair.size != 0)
                    {
                        result.Rtype = CardType.CT_ONEPAIR;
                        result.Rcardlist = onepair;
                    }
                    else
                    {
                        result.Rtype = CardType.CT_HIGHCARD;
                        result.Rcardlist = high;
                    }
                }
                break;
            //四张
            case 4:
                {
                    fourkind = getFourofKind(pokers);
                    twopairs = getTwoPairs(pokers);
                    threekind = getThreeofKind(pokers);
                    onepair = getOnePair(pokers);
                    high = getHighPoker(pokers);

                    // Four cards cannot make a full house, flush or straight, so four of a kind
                    // comes first, then three of a kind ahead of two pairs.
                    if (fourkind.size != 0)
                    {
                        result.Rtype = CardType.CT_FOUROFAKIND;
                        result.Rcardlist = fourkind;
                    }
                    else if (threekind.size != 0)
                    {
                        result.Rtype = CardType.CT_THREEOFKIND;
                        result.Rcardlist = threekind;
                    }
                    else if (twopairs.size != 0)
                    {
                        result.Rtype = CardType.CT_TWOPAIRS;
                        result.Rcardlist = twopairs;
                    }
                    else if (onepair.size != 0)
                    {
                        result.Rtype = CardType.CT_ONEPAIR;
                        result.Rcardlist = onepair;
                    }
                    else
                    {
                        result.Rtype = CardType.CT_HIGHCARD;
                        result.Rcardlist = high;
                    }
                }
                break;
            // 五张 六张 七张
            case 5:
            case 6:
            case 7:
                {
                    // getFlush re-sorts by suit, but the finders after it re-sort by rank, and
                    // getHighPoker runs last, so the caller's list ends in descending rank order.
                    straightflush = getStraightFlush(pokers);
                    fourkind = getFourofKind(pokers);
                    fullhouse = getFullhouse(pokers);
                    flush = getFlush(pokers);
                    straight = getStraight(pokers);
                    threekind = getThreeofKind(pokers);
                    twopairs = getTwoPairs(pokers);
                    onepair = getOnePair(pokers);
                    high = getHighPoker(pokers);

                    if (straightflush.size != 0)
                    {
                        Debug.Log("STRAIGHTFLUSH");
                        // The straight is stored high to low, so index 4 holds its lowest card; a
                        // low card of 10 means 10 through ace, a royal flush. The ace-low run is
                        // stored as A,2,3,4,5, so its index 4 is 5 and it counts as an ordinary
                        // straight flush.
                        if (straightflush[4].Num == 10)
                        {
                            result.Rtype = CardType.CT_ROYALFLUSH;
                        }
                        else
                        {
                            result.Rtype = CardType.CT_STRAIGHTFLUSH;
                        }

                        result.Rcardlist = straightflush;

                    }
                    else if (fourkind.size != 0)
                    {
                        Debug.Log("CT_FOUROFAKIND");
                        result.Rtype = CardType.CT_FOUROFAKIND;
                        result.Rcardlist = fourkind;
                    }
                    else if (fullhouse.size != 0)
                    {
                        Debug.Log("CT_FULLHOUSE");
                        result.Rtype = CardType.CT_FULLHOUSE;
                        result.Rcardlist = fullhouse;
                    }
                    else if (flush.size != 0)
                    {
                        Debug.Log("CT_FLUSH");
                        result.Rtype = CardType.CT_FLUSH;
                        result.Rcardlist = flush;
                    }
                    else if (straight.size != 0)
                    {
                        Debug.Log("CT_STRAIGHT");
                        result.Rtype = CardType.CT_STRAIGHT;
                        result.Rcardlist = straight;
                    }
                    else if (threekind.size != 0)
                    {
                        Debug.Log("CT_THREEOFKIND");
                        result.Rtype = CardType.CT_THREEOFKIND;
                        result.Rcardlist = threekind;
                    }
                    else if (twopairs.size != 0)
                    {
                        Debug.Log("CT_TWOPAIRS");
                        result.Rtype = CardType.CT_TWOPAIRS;
                        result.Rcardlist = twopairs;
                    }
                    else if (onepair.size != 0)
                    {
                        Debug.Log("CT_ONEPAIR");
                        result.Rtype = CardType.CT_ONEPAIR;
                        result.Rcardlist = onepair;
                    }
                    else
                    {
                        Debug.Log("CT_HIGHCARD");
                        result.Rtype = CardType.CT_HIGHCARD;
                        result.Rcardlist = high;
                    }
                }
                break;
        }
        return result;
    }

    /// <summary>
    /// Orders cards by rank, high to low: it returns -1, putting x first, when x has the larger
    /// Num.
    /// </summary>
    public static int CardValueComparer(Pokercard x, Pokercard y)
    {
        if (x.Num > y.Num)
        {
            return -1;
        }
        if (x.Num < y.Num)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Orders cards by suit number, low to high; getFlush uses it so cards of one suit sit next to
    /// each other.
    /// </summary>
    public static int CardTypeComparer(Pokercard x, Pokercard y)
    {
        if (x.Type > y.Type)
        {
            return 1;
        }
        if (x.Type < y.Type)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Sorts the input and returns a copy of all its cards, highest first, so a non-empty hand
    /// never gives an empty result.
    /// </summary>
    public static BetterList<Pokercard> getHighPoker(BetterList<Pokercard> cards)
    {
        cards.Sort(CardValueComparer);
        BetterList<Pokercard> temp = new BetterList<Pokercard>();
        for (int index = 0; index < cards.size; index++)
        {
            temp.Add(cards[index]);
        }
        return temp;
    }

    public static BetterList<Pokercard> getOnePair(BetterList<Pokercard> cards)
    {
        cards.Sort(CardValueComparer);
        int length = cards.size;
        int index = 0;
        BetterList<Pokercard> temp = new BetterList<Pokercard>();
        // After the descending sort, adjacent equal ranks form a pair, and the first pair hit is
        // the highest: K,K,9,9,4 gives K,K. A three or four of a kind also yields two of its cards
        // here.
        while (index < length - 1)
        {
            if (cards[index].Num == cards[index + 1].Num)
            {
                temp.Add(cards[index]);
                temp.Add(cards[index + 1]);
                break;
            }
            index++;
        }
        return temp;

    }

    public static BetterList<Pokercard> getThreeofKind(BetterList<Pokercard> cards)
    {
        cards.Sort(CardValueComparer);
        int length = cards.size;
        int index = 0;
        BetterList<Pokercard> temp = new BetterList<Pokercard>();
        while (index < length - 2)
        {
            // In a sorted list, equal ranks at index and index+2 mean all three cards are that
            // rank; the first match found is the highest three.
            if (cards[index].Num == cards[index + 2].Num)
            {
                temp.Add(cards[index]);
                temp.Add(cards[index + 1]);
                temp.Add(cards[index + 2]);
                break;
            }
            index++;
        }
        return temp;

    }

    public static BetterList<Pokercard> getTwoPairs(BetterList<Pokercard> cards)
    {
        cards.Sort(CardValueComparer);
        int length = cards.size;
        int index = 0;
        BetterList<Pokercard> temp = new BetterList<Pokercard>();
        temp.Clear();
        while (index < length - 1)
        {
            if (cards[index].Num == cards[index + 1].Num)
            {
                temp.Add(cards[index]);
                temp.Add(cards[index + 1]);
                // Skips both cards of the pair so the same pair is not counted twice. With
                // 9,9,9,5,5 the scan takes 9,9, compares the third 9 with 5, then takes 5,5,
                // giving 9,9,5,5.
                index += 2;
                if (temp.size == 4)//do while loop has same value,only need itself once
                {
                    break;
                }
            }
            else
            {
                index++;
            }

        }
        // Fewer than four cards means at most one pair was found, so the list is emptied to signal
        // that there are no two pairs.
        if (temp.size < 4)
        {
            temp.Clear();
        }
        return temp;
    }

    public static BetterList<Pokercard> getFourofKind(BetterList<Pokercard> cards)
    {
        cards.Sort(CardValueComparer);
        int length = cards.size;
        int index = 0;
        BetterList<Pokercard> temp = new BetterList<Pokercard>();
        while (index < length - 3)
        {
            // Same sorted-span test as for three of a kind, stretched across four cards.
            if (cards[index].Num == cards[index + 3].Num)
            {
                temp.Add(cards[index]);
                temp.Add(cards[index + 1]);
                temp.Add(cards[index + 2]);
                temp.Add(cards[index + 3]);
                break;
            }
            index++;
        }
        return temp;

    }
    public static BetterList<Pokercard> getStraight(BetterList<Pokercard> cards)
    {
        cards.Sort(CardValueComparer);
        int length = cards.size;
        int index = 0;
        BetterList<Pokercard> temp = new BetterList<Pokercard>();
        // Fewer than five cards cannot hold a straight.
        if (length < 5)
        {
            return temp;
        }

        BetterList<Pokercard> distinct = new BetterList<Pokercard>();
        for (int k = 0; k < length; k++)
        {
            // Keeps the first card of each rank so duplicate ranks do not break a run:
            // 9,8,8,7,6,5,2 becomes 9,8,7,6,5,2.
            if (distinct.size == 0 || distinct[distinct.size - 1].Num != cards[k].Num)
            {
                distinct.Add(cards[k]);
            }
        }

        // Tests each window of five distinct ranks, highest first, for values falling by exactly
        // one each step; the first complete run is returned high to low.
        while (index < distinct.size - 4)
        {

            if (distinct[index].Num - 1 == distinct[index + 1].Num)
            {
                if (distinct[index + 1].Num - 1 == distinct[index + 2].Num)
                {
                    if (distinct[index + 2].Num - 1 == distinct[index + 3].Num)
                    {
                        if (distinct[index + 3].Num - 1 == distinct[index + 4].Num)
                        {
                            temp.Add(distinct[index]);
                            temp.Add(distinct[index + 1]);
                            temp.Add(distinct[index + 2]);
                            temp.Add(distinct[index + 3]);
                            temp.Add(distinct[index + 4]);
                            break;
                        }
                    }
                }
            }
            index++;
        }
        // Ace-low fallback: when no ordinary run exists, an ace on top plus a 5, 4, 3 and 2
        // anywhere in the hand give A,2,3,4,5. d maps each position to its rank.
        if (temp.size == 0)
        {
            Dictionary<int, int> d = new Dictionary<int, int>();
            for (int k = 0; k < length; k++)
            {
                d.Add(k, cards[k].Num);
            }

            if (cards[0].Num == 14 && d.ContainsValue(5) && d.ContainsValue(4) && d.ContainsValue(3) && d.ContainsValue(2))
            {
                temp.Add(cards[0]);
                Dictionary<int, int> finddic = new Dictionary<int, int>();
                // Inverts d into a rank-to-position map that keeps the first position of each
                // rank, so each low card is taken once even when it is paired.
                foreach (int key in d.Keys)
                {
                    if (!finddic.ContainsKey(d[key]))
                    {
                        finddic.Add(d[key], key);
                    }
                }
                temp.Add(cards[finddic[2]]);
                temp.Add(cards[finddic[3]]);
                temp.Add(cards[finddic[4]]);
                temp.Add(cards[finddic[5]]);

            }
        }

        return temp;

    }

    public static BetterList<Pokercard> getFlush(BetterList<Pokercard> cards)
    {
        cards.Sort(CardTypeComparer);
        int length = cards.size;
        int index = 0;
        BetterList<Pokercard> temp = new BetterList<Pokercard>();
        // After sorting by suit, equal suits at index and index+4 mean five cards of one suit in a
        // row. Seven cards can hold at most one suit with five or more, so the result is the first
        // five cards of that suit in sorted order.
        while (index < length - 4)
        {
            if (cards[index].Type == cards[index + 4].Type)
            {
                temp.Add(cards[index]);
                temp.Add(cards[index + 1]);
                temp.Add(cards[index + 2]);
                temp.Add(cards[index + 3]);
                temp.Add(cards[index + 4]);
                break;
            }
            index++;
        }
        return temp;

    }
    public static BetterList<Pokercard> getStraightFlush(BetterList<Pokercard> cards)
    {
        int p = 0;
        BetterList<Pokercard> pokers;
        BetterList<Pokercard> temp;
        BetterList<Pokercard> straightfulsh = new BetterList<Pokercard>();
        // Tries suit numbers 0 to 4. Any suit with five or more cards is sorted by rank and
        // searched for a straight, which is then a straight flush; with at most seven cards, only
        // one suit can qualify.
        while (p <= 4)
        {
            pokers = getPokersByType(cards, p);
            if (pokers.size > 4)
            {
                pokers.Sort(CardValueComparer);
                temp = getStraight(pokers);
                if (temp.size != 0)
                {
                    straightfulsh = temp;
                }
            }
            p++;

        }
        return straightfulsh;

    }

    public static BetterList<Pokercard> getFullhouse(BetterList<Pokercard> cards)
    {
        int index1 = 0;
        cards.Sort(CardValueComparer);
        int length = cards.size;
        BetterList<Pokercard> temp = new BetterList<Pokercard>();
        // Finds the highest three of a kind, then scans from the top for a pair of a different
        // rank, which may be two cards of a second three: 8,8,8,5,5,5,2 gives 8,8,8,5,5.
        while (index1 < length - 2 && temp.size == 0)
        {
            if (cards[index1].Num == cards[index1 + 2].Num)
            {
                for (int index2 = 0; index2 < length - 1; index2++)
                {
                    if (cards[index2].Num == cards[index2 + 1].Num)
                    {
                        if (cards[index1].Num != cards[index2].Num)
                        {
                            temp.Add(cards[index1]);
                            temp.Add(cards[index1 + 1]);
                            temp.Add(cards[index1 + 2]);
                            temp.Add(cards[index2]);
                            temp.Add(cards[index2 + 1]);
                            break;
                        }
                    }
                }
                // Reached only after a three is found. If the full house was built the loop ends;
                // otherwise no pair of another rank exists, so no later three can exist either,
                // and jumping ahead loses nothing.
                index1 = index1 + 3;
            }
            index1++;
        }
        return temp;
    }

    private static BetterList<Pokercard> getPokersByType(BetterList<Pokercard> cards, int type)
    {
        BetterList<Pokercard> temp = new BetterList<Pokercard>();
        // Returns a new list of the cards whose suit number equals type, in input order, leaving
        // the input unsorted.
        foreach (Pokercard t in cards)
        {
            if (t.Type == type)
            {
                temp.Add(t);
            }
        }
        return temp;
    }
}
