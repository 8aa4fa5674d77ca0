// The commands of Phỏm and Chắn.
public class PHandler : MessageHandler
{
    /// <summary>
    /// Built once at class load, and its constructor fills the table before any message is routed.
    /// </summary>
    static PHandler instance = new PHandler();
    public static PHandler getInstance() { return instance; }

    PHandler()
    {
        // Each on call looks up the callback on IChatListener right away. A name that is missing
        // or ambiguous makes Single throw while the instance is being created.
        on(CMD.GET_CARD_NOC, "onGetCardNocSuccess");
        on(CMD.EAT_CARD, "onEatCardSuccess");
        on(CMD.EAT_CARD_FAIL, "onEatCardFail");
        on(CMD.BALANCE_CARD, "onBalanceCard");
        on(CMD.DROP_PHOM, "onDropPhomSuccess");
        on(CMD.DROP_PHOM_FAIL, "onDropPhomFailed");
        on(CMD.ATTACH_CARD, "onAttachCard");
        on(CMD.BAO_U, "onPlayerBaoU");
        on(CMD.DROP_PHOM_CHAN, "onDropPhomChanSuccess");
        on(CMD.BOC_CAI_CHAN, "onBocCaiChan");
        on(CMD.BAO_U_CHAN, "onBaoUChan");
        on(CMD.ALL_CARD_FINISH_CHAN, "onAllCardFinishChan");
        on(CMD.LOI_CHAN, "onLoiChan");
        on(CMD.GA_CHAN, "onGaChan");
        on(CMD.XET_DIEM, "onXetDiem");
        on(CMD.THANG_NGAY, "onThangNgay");
    }
}
