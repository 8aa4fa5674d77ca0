/*
 * Keeps one Hand per player at a table and runs card lookup, counting, removal and reset across
 * all of them. The loops run to numberPlayer, not Count, so hands added to the list later are
 * never visited.
 */
using UnityEngine;
using System.Collections.Generic;
public class TableHand : List<Hand>
{
    public int gameID;
    public int numberPlayer;

    public TableHand(int gameID, int numberPlayer)
    {
        this.gameID = gameID;
        this.numberPlayer = numberPlayer;
        for (int i = 0; i < numberPlayer; i++)
        {
            Add(new Hand(gameID));
        }
    }
    public int getNumCard()
    {
        int sum = 0;
        for (int i = 0; i < numberPlayer; i++)
        {
            sum += this[i].Count;
        }
        return sum;
    }
    /// <summary>
    /// Returns the match from the first player, in seat order, whose hand holds the id, or null
    /// when no hand does.
    /// </summary>
    public Card getCard(int card)
    {
        for (int i = 0; i < numberPlayer; i++)
        {
            Card find = this[i].getCard(card);
            if (find != null)
            {
                return find;
            }
        }
        return null;
    }
    /// <summary>
    /// Removes the id from every hand that holds it.
    /// </summary>
    public void removeCard(int card)
    {
        for (int i = 0; i < numberPlayer; i++)
        {
            this[i].removeCard(card);
        }
    }
    public void reset()
    {
        for (int i = 0; i < numberPlayer; i++)
        {
            this[i].removeAll();
        }
    }
}
