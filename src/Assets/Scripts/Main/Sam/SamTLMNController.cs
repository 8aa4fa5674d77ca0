/*
 * Keeps the hand on the table, the player's current selection and the nick of whoever fired last.
 * At the start of my turn it computes the playable cards. Clicks then reshape the selection
 * through SamTLMN, and the fire button works only while the selection beats the table. When the
 * turn returns to the last firer, every other player has skipped, so the table is cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Tiến lên miền Nam (game 1) and the base of Sâm: choosing, firing and skipping
public class SamTLMNController : HasMasterCasino
{
    public Button buttonDanh, buttonBoLuot;

    protected Player playerBaoSam;

    protected ChosenHand chosenHand, tableHand;
    /// <summary>
    /// Every hand fired this round, kept so that older hands can be moved aside and all of them
    /// removed when the round ends.
    /// </summary>
    private List<ChosenHand> allTableHand = new List<ChosenHand>();
    /// <summary>
    /// Null whenever it is not my turn.
    /// </summary>
    private SamTLMN.PlayAbleData playAbleData;
    private string lastFireNick;

    public override void initCasino()
    {
        isGameSamTLMN = true;
        base.initCasino();
        newRound();
        removeButtons();
    }

    public override void InitNewGame()
    {
        base.InitNewGame();
        newRound();
        playerBaoSam = null;
        removeButtons();
    }

    // everybody else skipped or a new game: the table is empty, anything may be fired
    public void newRound()
    {
        cardGroup.RemoveAllTableCard(allTableHand);
        allTableHand.Clear();
        // Lowers the old selection's cards before the selection is replaced.
        if (chosenHand != null) cardGroup.UnselectCardsArr(chosenHand);
        chosenHand = new ChosenHand(gameID);
        tableHand = new ChosenHand(gameID);
        lastFireNick = null;
    }

    public override void DealCard()
    {
        base.DealCard();
        createCardEvents();
    }

    public override void OnInfoMe(OnInfoMe data)
    {
        base.OnInfoMe(data);
        if (data.cardFire.Length != 0)
        {
            // On rejoin, the hand already on the table is drawn from new card objects.
            showFireCards(getPlayer(data.nickFire), data.cardFire, null);
        }
        createCardEvents();
        enableButtonsOnTurn();
    }

    public void createCardEvents()
    {
        cardGroup.CreateCardEvents(playerHand, onClickCard);
    }

    public void onClickCard(GameObject cardObj, int index)
    {
        CommonCard card = cardObj.GetComponent<CommonCard>();
        chosenHand = card.selected ? SamTLMN.loseCardHandle(card.cardId, chosenHand)
            : SamTLMN.chooseCardHandle(card.cardId, playerHand, chosenHand, tableHand, playAbleData);
        // Every card outside the selection is lowered, so the cards that stay raised are the
        // helper's result, which may hold more or fewer cards than the one clicked.
        Hand others = new Hand(gameID, playerHand);
        others.removeCards(chosenHand);
        cardGroup.UnselectCardsArr(others);
        cardGroup.SelectCardsArr(chosenHand);
        enableFireButton();
    }

    public void enableFireButton()
    {
        buttonDanh.interactable = CheckIsCurrentTurn() && SamTLMN.checkPlayAble(chosenHand, tableHand);
    }

    public override void clickOnButton(string button)
    {
        base.clickOnButton(button);
        switch (button)
        {
            case "CMD_FIRE_CARD":
                // Same test as enableFireButton; returning here leaves the buttons on screen.
                if (!CheckIsCurrentTurn() || !SamTLMN.checkPlayAble(chosenHand, tableHand)) return;
                SendData.onFireCard(chosenHand.toCardIdArray());
                break;
            case "CMD_SKIP":
                SendData.onSendSkipTurn();
                break;
            default:
                return;
        }
        removeButtons();
    }

    public override void setTurnToPlayer(string nick, int time, int moneyCuoc = 0)
    {
        // For example, A fires, B and C skip, and the turn returns to A. The table is cleared
        // before the base starts A's countdown and before the playable cards are computed.
        if (nick == lastFireNick) newRound();
        base.setTurnToPlayer(nick, time, moneyCuoc);
        enableButtonsOnTurn();
    }

    public void enableButtonsOnTurn()
    {
        removeButtons();
        playAbleData = null;
        if (!myPlayerInMatch || !CheckIsCurrentTurn()) return;
        playAbleData = SamTLMN.getAllPlayAbleCards(playerHand, tableHand);
        buttonDanh.gameObject.SetActive(true);
        // Skip is offered only when there is a hand to beat; the player leading a round must fire.
        buttonBoLuot.gameObject.SetActive(tableHand.Count != 0);
        enableFireButton();
    }

    public void removeButtons()
    {
        buttonDanh.gameObject.SetActive(false);
        buttonBoLuot.gameObject.SetActive(false);
    }

    public override void onFireCard(string nick, string turnName, int[] card)
    {
        base.onFireCard(nick, turnName, card);
        Player player = getPlayer(nick);
        showFireCards(player, card, player.cardObjects);
        // lastFireNick is already set, so a turn passed straight back to the firer clears the
        // table at once.
        setTurn(turnName);
    }

    public override void onFireCardFail()
    {
        base.onFireCardFail();
        enableButtonsOnTurn();
    }

    // the fired cards go to the table, the older ones move aside; from: the player's card objects they leave (null: new ones)
    public void showFireCards(Player player, int[] card, List<GameObject> from)
    {
        cardGroup.MoveOldTableCard(allTableHand);
        tableHand = new ChosenHand(gameID);
        tableHand.addCards(card);
        allTableHand.Add(tableHand);
        lastFireNick = player.playerInfo.nick;
        bool isMe = player.isMyPlayer();
        if (isMe)
        {
            playerHand.removeCards(card);
            chosenHand = new ChosenHand(gameID);
            // These cards came from my hand with click events; once on the table they stop
            // responding.
            cardGroup.EnableCardEvents(tableHand, false);
        }
        cardGroup.UpdateTableCard(card, from, player.transform.position, tableCardPosition.position,
                                  CARD_SIZE["board"], 0, 0.5f);
        if (isMe)
        {
            // Lays out the remaining hand again now that the fired cards are gone.
            cardGroup.SetCardArrayPosition(playerHand, cardTransform[0].position, cardMargin, null);
        }
    }

    public override void OnFinishGame(PlayerInfoOver[] playerInfo, Message message)
    {
        base.OnFinishGame(playerInfo, message);
        removeButtons();
    }
}
