/// <summary>
/// One Tài xỉu history row: round id, time, dice result, amounts.
/// </summary>
public class HistoryTXInfo
{
    public int id;
    public string time;
    public ResultTaiXiu result;
    public int cuaDat;
    public int dat;
    public int traLai;
    public int nhan;
}
