using UnityEngine.UI;

// Chắn (game 9): the server's table events are shown in the table's text
public class ChanController : HasMasterCasino
{
    public Text textThongBao;

    public void onBocCaiChan(sbyte length, string nick, int card)
    {
        showText(nick + " bốc cái, nọc còn " + length + " lá");
    }

    public void onBaoUChan(sbyte status, string name, int m)
    {
        showText(name == string.Empty ? "Không ai ù" : name + " ù, thắng " + FormatUtil.formatMoney(m));
    }

    public void onBaoUChanUde(string name, int m, string cuoc)
    {
        showText(name + " ù " + cuoc + ", thắng " + FormatUtil.formatMoney(m));
    }

    public void onLoiChan(sbyte type, string nick, string money)
    {
        showText(nick + " bị bắt lỗi, phạt " + money);
    }

    public void onGaChan(int type, int m, string[] strings)
    {
        showText("Gà " + FormatUtil.formatMoney(m) + (strings == null ? string.Empty : ": " + string.Join(", ", strings)));
    }

    public void showText(string text)
    {
        textThongBao.text = text;
        if (gameController != null) gameController.dialogManager.getToast().OnShow(text);
    }
}
