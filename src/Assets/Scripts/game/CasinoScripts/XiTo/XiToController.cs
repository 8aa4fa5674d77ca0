using UnityEngine;

// Xì tố (game 2): two cards first, one of them turned up, then a card a round for each player
public class XiToController : HasBuyInCasino
{
    public override void initCasino()
    {
        CARD_SIZE["small"] = 0.4f;
        CARD_SIZE["show"] = 0.6f;
        CARD_SIZE["big"] = 0.8f;
        base.initCasino();
        myCardMargin = CARD_SIZE["bigWidth"] * 0.6f;
        myPlayerCardPosition = players[0].transform.position + new Vector3(-myCardMargin * 2, 0);
        cardMargin = CARD_SIZE["smallWidth"] * 0.5f;
        showDownMargin = CARD_SIZE["showWidth"] * 0.6f;
        showDownStartX = -showDownMargin * 2;
    }

    public void onGetCardNoc(string nick, int card)
    {
        Player player = getPlayer(nick);
        if (player.isMyPlayer())
        {
            playerHand.addCard(card);
        }
        dealCardObj(player, card != 99, null, false, null, card, player.cardObjects.Count, 5, 0, 0);
        showMyPlayerCardType();
    }

    // the time to choose the card to turn up: a tap on one of my cards sends it
    public void startFlip(sbyte time)
    {
        countDownStart.StartCountDown(time);
        cardGroup.CreateCardEvents(playerHand, (cardObj, index) =>
        {
            cardGroup.EnableCardEvents(playerHand, false);
            SendData.onFireCard(cardObj.GetComponent<CommonCard>().cardId);
        });
    }

    // my card turned up for everybody
    public void onCardFlip(sbyte card)
    {
        countDownStart.StopCountDown();
        cardGroup.EnableCardEvents(playerHand, false);
        GameObject cardObj = cardGroup.GetCardObjFromCardId(card);
        if (cardObj != null) cardGroup.SelectCard(cardObj, 30f);
    }
}
