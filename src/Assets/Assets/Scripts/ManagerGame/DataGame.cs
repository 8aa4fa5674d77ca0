/// <summary>
/// The record Preference writes to XML and reads back. Only its public fields are saved, and the
/// four flags start true.
/// </summary>
public class DataGame
{
    public int numAppear;
    public string userName = string.Empty;
    public string passWord = string.Empty;
    public bool isNhacNen = true;
    public bool isAmThanh = true;
    public bool isNhanLoiMoiChoi = true;
    public bool isTuDongSS = true;
}
