/*
 * Lets Lua classify a hand. Each value of the Lua table is turned into a card from its string
 * form, and PokerManager.classifyPokers picks the best pattern. The hand type and the winning
 * cards are returned, with the cards as a 1-based Lua table of PokerInfo.
 */
using SLua;
using UnityEngine;

[CustomLuaClass]
public class PokerUtil : MonoBehaviour
{
    public static PokersInfo classifyPokers(LuaTable pokers)
    {
        PokersInfo info = new PokersInfo();
        // A null table returns a PokersInfo with no type or card list set.
        if (pokers != null)
        {
            BetterList<Pokercard> cards = new BetterList<Pokercard>();
            foreach (LuaTable.TablePair pair in pokers)
            {
                // Table iteration order does not matter, because classification sorts the cards.
                string code = pair.value.ToString();
                Pokercard card = PokerManager.convertPoker(code);
                cards.Add(card);
            }
            AllPokerInfo all = PokerManager.classifyPokers(cards);
            info.Rtype = all.Rtype;
            cards = all.Rcardlist;
            LuaTable t = new LuaTable(LuaState.main);
            // Guards hands outside 2 to 7 cards, where classifyPokers never assigns Rcardlist.
            if (cards != null)
            {
                for (int i = 0; i < cards.size; i++)
                {
                    Pokercard card = cards[i];
                    PokerInfo poker = new PokerInfo();
                    poker.Type = card.Type;
                    poker.Num = card.Num;
                    // Drops the three-character "gt_" prefix that convertPoker added, giving back
                    // the original code, such as "3K".
                    poker.Sname = card.Sname.Substring(3);
                    t[i + 1] = poker;
                }
            }
            info.Rcardlist = t;
        }
        return info;
    }
}
