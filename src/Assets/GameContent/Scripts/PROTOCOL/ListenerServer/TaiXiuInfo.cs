public class TaiXiuInfo
{
    public int myMoneyTai, mymoneyXiu, moneyTai, moneyXiu, playerTai, playerXiu, timeRaise, timeWait, id, moneyRefund, moneyWin;
    public ResultTaiXiu resultTaiXiu;
    public sbyte[] history;
    public string time = "";

    // A new round: no bets yet and no time of play.
    public void reset()
    {
        myMoneyTai = mymoneyXiu = moneyTai = moneyXiu = playerTai = playerXiu = moneyRefund = moneyWin = 0;
        time = "";
    }

    // Takes what the server sent; the time of play and the refund/win stay this side's.
    public void copyValue(TaiXiuInfo o)
    {
        myMoneyTai = o.myMoneyTai; mymoneyXiu = o.mymoneyXiu; moneyTai = o.moneyTai; moneyXiu = o.moneyXiu;
        playerTai = o.playerTai; playerXiu = o.playerXiu; resultTaiXiu = o.resultTaiXiu;
        timeRaise = o.timeRaise; timeWait = o.timeWait; history = o.history; id = o.id;
    }
}
