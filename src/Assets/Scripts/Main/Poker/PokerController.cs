/*
 * Poker table controller on top of HasBuyInCasino. initCasino sets card scale factors, runs the
 * base setup, then lays out card angles, margins and per-seat card positions from the resulting
 * sizes. Blind info places chips for the small and big blind and records the pot. Each board
 * update collects the chips into the pot, deals the board cards, stores them in tableHand and
 * refreshes the local player's hand type. tableHand is recreated for each new game.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using static CardGroup;

public class PokerController : HasBuyInCasino
{
    public Hand tableHand;
    public Vector3 tablePosition;

    public float tableCardMarginPercent = 1.0f;

    public override void initCasino()
    {
        // The scale factors are written before base.initCasino runs. The width and height keys
        // read later in this method are not set here.
        CARD_SIZE["small"] = 0.3f;
        CARD_SIZE["show"] = 0.6f;
        CARD_SIZE["big"] = 0.8f;
        CARD_SIZE["board"] = 0.7f;
        base.initCasino();

        myPlayerCardAngle = new int[] { 20, -15 };
        otherPlayerCardAngle = new int[] { 20, -15 };

        // The local card margin is 80% of a big card's width, and the start point is shifted left
        // by half of it. With bigWidth 100, the margin is 80 and the first card starts 40 left of
        // the seat.
        myCardMargin = CARD_SIZE["bigWidth"] * 0.8f;
        myPlayerCardPosition = players[0].transform.position + new Vector3(-myCardMargin / 2, CARD_SIZE["bigHeight"] * 0.8f, 0);
        cardMargin = CARD_SIZE["smallWidth"] * 0.5f;
        showDownMargin = CARD_SIZE["showWidth"];
        showDownStartX = -showDownMargin / 2;

        // The board row starts two board-card widths left of tableCardPosition.
        tablePosition = tableCardPosition.position + new Vector3(-CARD_SIZE["boardWidth"] * 2, 0);

        // Each of the nine seats uses the same offset: 30% of player width to the right and 10% of
        // player height down, scaled by CONST.RATIO. The players array needs at least nine
        // entries.
        cardPlayerPosition = new Vector3[] {
            players[0].transform.position + new Vector3(CONST.PLAYER_WIDTH * 0.30f * CONST.RATIO, -CONST.PLAYER_HEIGHT * 0.1f * CONST.RATIO, 0),
            players[1].transform.position + new Vector3(CONST.PLAYER_WIDTH * 0.30f * CONST.RATIO, -CONST.PLAYER_HEIGHT * 0.1f * CONST.RATIO, 0),
            players[2].transform.position + new Vector3(CONST.PLAYER_WIDTH * 0.30f * CONST.RATIO, -CONST.PLAYER_HEIGHT * 0.1f * CONST.RATIO, 0),
            players[3].transform.position + new Vector3(CONST.PLAYER_WIDTH * 0.30f * CONST.RATIO, -CONST.PLAYER_HEIGHT * 0.1f * CONST.RATIO, 0),
            players[4].transform.position + new Vector3(CONST.PLAYER_WIDTH * 0.30f * CONST.RATIO, -CONST.PLAYER_HEIGHT * 0.1f * CONST.RATIO, 0),
            players[5].transform.position + new Vector3(CONST.PLAYER_WIDTH * 0.30f * CONST.RATIO, -CONST.PLAYER_HEIGHT * 0.1f * CONST.RATIO, 0),
            players[6].transform.position + new Vector3(CONST.PLAYER_WIDTH * 0.30f * CONST.RATIO, -CONST.PLAYER_HEIGHT * 0.1f * CONST.RATIO, 0),
            players[7].transform.position + new Vector3(CONST.PLAYER_WIDTH * 0.30f * CONST.RATIO, -CONST.PLAYER_HEIGHT * 0.1f * CONST.RATIO, 0),
            players[8].transform.position + new Vector3(CONST.PLAYER_WIDTH * 0.30f * CONST.RATIO, -CONST.PLAYER_HEIGHT * 0.1f * CONST.RATIO, 0)
        };

        // Only seat 0's chip position is overridden, placing it 1.3 player heights above that
        // seat.
        chipPlayerPosition[0] = players[0].transform.position + new Vector3(0, CONST.PLAYER_HEIGHT * 1.3f * CONST.RATIO);
    }

    public void onInfo(string nicksb, string nickbb, int moneyInPot)
    {
        Player player_sb = getPlayer(nicksb);
        Player player_bb = getPlayer(nickbb);
        // The pot is split one third and two thirds with integer division. 300 gives 100 and 200,
        // while 100 gives 33 and 66.
        chipGroup.pushChip(player_sb.pos, moneyInPot / 3);
        chipGroup.pushChip(player_bb.pos, moneyInPot * 2 / 3);

        this.moneyInPot = moneyInPot;//thêm dòng này bổ sung cho việc hiển thị số tiền trong cược
        setCallButtonText();
    }

    public void onAddCardTbl(int[] card)
    {
        // Existing chips are swept into the pot and the pot value is shown before the new board
        // cards are dealt.
        chipGroup.collectChip();
        chipGroup.setPotValue(moneyInPot);
        setTableCard(card);
    }

    public void setTableCard(int[] card)
    {
        cardGroup.UpdateTableCard(card, null, dealerPosition.position, tablePosition, CARD_SIZE["board"], 0, tableCardMarginPercent);
        tableHand.setCards(card);
        // The hand type is shown after tableHand is updated, so it reflects the new board.
        showMyPlayerCardType();
    }

    public override void InitNewGame()
    {
        base.InitNewGame();
        // Every game gets a fresh board hand built with the current gameID.
        tableHand = new Hand(gameID);
    }

    public override void InfoCardPlayerInTbl(OnInfoPlayer data)
    {
        base.InfoCardPlayerInTbl(data);
        // The board cards carried in table and self info messages are restored through the same
        // path as live deals.
        setTableCard(data.tableCards);
    }

    public override void OnInfoMe(OnInfoMe data)
    {
        base.OnInfoMe(data);
        setTableCard(data.tableCards);
    }

}
