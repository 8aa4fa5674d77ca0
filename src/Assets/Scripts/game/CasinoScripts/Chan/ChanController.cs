/*
 * Shows Chắn's table events as toast text built from the values the server sends, and keeps my
 * hand sorted by value whenever it is dealt or restored. When a player comes back into a game in
 * progress, each listed player's table cards are redrawn as five rows stacked from their seat. If
 * the server sends a turn time, the turn timer is restored as well.
 */
using System.Collections.Generic;
using UnityEngine;

// Chắn (game 9): the server's table events are shown in a toast
public class ChanController : HasMasterCasino
{
    public override void initCasino()
    {
        base.initCasino();
        // This runs after base.initCasino, so it overrides any margin set there and reads the
        // CARD_SIZE entries as they stand then.
        cardMargin = CARD_SIZE["bigWidth"] * 0.5f; // my 19 cards fit on the screen
    }

    public void onBocCaiChan(sbyte length, string nick, int card)
    {
        // The length argument is the count of cards left in the draw pile, and the card's text
        // comes from its shared pooled Card's name2.
        showText(nick + " bốc cái " + CardPool.Get(gameID, card).name2 + ", nọc còn " + length + " lá");
    }

    public void onBaoUChan(sbyte status, string name, int money)
    {
        // An empty name means nobody won this hand, so the toast reads "Không ai ù" and the money
        // is not shown.
        showText(name == string.Empty ? "Không ai ù" : name + " ù, thắng " + FormatUtil.formatMoney(money));
    }

    public void onBaoUChanUde(string name, int money, string cuoc)
    {
        showText(name + " ù " + cuoc + ", thắng " + FormatUtil.formatMoney(money));
    }

    public void onLoiChan(sbyte type, string nick, string money)
    {
        showText(nick + " bị bắt lỗi, phạt " + money);
    }

    public void onGaChan(int type, int money, string[] strings)
    {
        // When strings is null, only the amount is shown. Otherwise the strings follow a colon,
        // joined by ", ".
        showText("Gà " + FormatUtil.formatMoney(money) + (strings == null ? string.Empty : ": " + string.Join(", ", strings)));
    }

    public void showText(string text)
    {
        gameController.dialogManager.getToast().OnShow(text);
    }

    // my hand sorted so that a chắn's cards sit side by side
    public override void DealCard()
    {
        // The hand is sorted before base.DealCard runs, so the dealing works from the sorted
        // order.
        playerHand.sortByValue();
        base.DealCard();
    }

    //=====================================
    //      BACK INTO A GAME IN PROGRESS
    //=====================================
    public override void InfoCardPlayerInTbl(OnInfoPlayer data)
    {
        base.InfoCardPlayerInTbl(data);
        foreach (PlayerInfoTable info in data.playerInfo)
        {
            // Each player's rows start from that player's own seat, looked up by name.
            showTableCards(getPlayer(info.name), info.cardDrop, info.cardDrop2, info.cardChiu, info.cardChanArray, info.cardCaArray);
        }
        // A time of zero means there is no running turn, so no turn is restored.
        if (data.time != 0) setTurnToPlayer(data.turnName, data.time);
    }

    public override void OnInfoMe(OnInfoMe data)
    {
        base.OnInfoMe(data);
        // The hand is sorted again after the base restore, and then my card objects are rebuilt
        // from it at my card spot using the Chắn margin.
        playerHand.sortByValue();
        Vector3 pos = cardTransform[0].position;
        cardGroup.CreateCardArray(playerHand, 0, players[0].cardObjects, new Vector2(pos.x, pos.y), cardMargin, false, CARD_SIZE["big"]);
        showTableCards(players[0], data.cardDrop, data.cardDrop2, data.cardChiu, data.cardChanArray, data.cardCaArray);
        if (data.time != 0) setTurnToPlayer(data.turnName, data.time);
    }

    // a row each for the dropped, the second dropped, the chíu, the chắn and the cạ cards, going away from the player's place
    void showTableCards(Player player, int[] drop, int[] drop2, int[] chiu, int[][] chan, int[][] ca)
    {
        // The chắn and cạ cards arrive as groups. They are flattened so that each kind fills a
        // single row.
        int[][] rows = { drop, drop2, chiu, join(chan), join(ca) };
        Vector3 pos = cardTransform[player.pos].position;
        // Rows go up from my seat (0) and down from every other seat. With a board height of h,
        // row i sits at pos.y + (i+1)·h for me, so the first row is one height above my card spot.
        float rowHeight = (player.pos == 0 ? 1 : -1) * CARD_SIZE["boardHeight"];
        for (int i = 0; i < rows.Length; i++)
        {
            cardGroup.UpdateTableCard(rows[i], null, Vector2.zero, new Vector2(pos.x, pos.y + (i + 1) * rowHeight), 0, 0, 0.6f);
        }
    }

    /// <summary>
    /// Concatenates the groups in order. An empty outer array gives an empty row.
    /// </summary>
    static int[] join(int[][] groups)
    {
        List<int> cards = new List<int>();
        foreach (int[] group in groups) cards.AddRange(group);
        return cards.ToArray();
    }
}
