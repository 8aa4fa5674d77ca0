// The commands of the buy-in games: Xì tố, Liêng, Joker17, Poker.
public class XiToHandler : MessageHandler
{
    /// <summary>
    /// Built once when the class is first used; getInstance always returns this same object, and
    /// the private constructor stops other code from making more.
    /// </summary>
    static XiToHandler instance = new XiToHandler();
    public static XiToHandler getInstance() { return instance; }

    XiToHandler()
    {
        on(CMD.CUOC, "onNickCuoc");
        on(CMD.THEO, "onNickTheo");
        // TLMNHandler registers CMD.SKIP with the same method name but passes 2 as the third
        // argument instead of 3.
        on(CMD.SKIP, "onNickSkip", 3);
        on(CMD.GET_MONEY, "onGetMoney");
        on(CMD.GET_CARD_NOC, "onGetCardNocSuccess");
        on(CMD.START_FLIP, "startFlip");
        on(CMD.CARD_FLIP, "onCardFlip");
        on(CMD.INFO_POKER_TBL, "onInfoPockerTbale");
        on(CMD.ADD_CARD_TBL, "onAddCardTbl");
        on(CMD.TIME_CHANGE_CARD, "OnInTimeChangeCard");
        on(CMD.CHANGE_CARDS, "onChangeCards");
    }
}
