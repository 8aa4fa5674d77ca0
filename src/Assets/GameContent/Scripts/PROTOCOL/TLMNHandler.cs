// The commands of Tiến lên miền Nam, Sâm and Ba cây.
public class TLMNHandler : MessageHandler
{
    static TLMNHandler instance = new TLMNHandler();
    public static TLMNHandler getInstance() { return instance; }

    TLMNHandler()
    {
        on(CMD.SKIP, "onNickSkip", 2);
        on(CMD.BAO_XAM, "onBaoXam");
        on(CMD.BEGIN_RISE_BACAY, "onBeginRiseBacay");
        on(CMD.CUOC_3CAY, "onCuoc3Cay");
        on(CMD.FLIP_3CAY, "onFlip3Cay");
    }
}
