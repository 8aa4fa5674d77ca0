public class Joker17Controller : HasBuyInCasino
{
    // the time to change cards: the raise buttons wait meanwhile
    public void onTimeChangeCard(sbyte time)
    {
        countDownStart.StartCountDown(time);
        enableButtonsInGame(true, true);
    }

    // read 1 or 2: my cards after the change; 0: size cards changed, mine unknown
    public void onChangeCard(sbyte read, sbyte size, sbyte[] arrCard)
    {
        countDownStart.StopCountDown();
        // A null array keeps my previous hand and its layout. The countdown still stops, and the
        // buttons come back either way.
        if (arrCard != null)
        {
            int[] cards = new int[arrCard.Length];
            for (int i = 0; i < cards.Length; i++)
            {
                cards[i] = arrCard[i];
            }
            playerHand = new Hand(gameID, cards);
            setPlayerCardPosition(cards, players[0], false, myCardMargin);
            showMyPlayerCardType();
        }
        enableButtonsInGame(true);
    }
}
