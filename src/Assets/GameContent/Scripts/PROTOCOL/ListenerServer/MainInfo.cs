/// <summary>
/// A player record of strings, ints and editedName. Every field starts at its default.
/// </summary>
public class MainInfo
{
    public string idPlayer, namePlayer, LanDangNhapCuoi, phoneNumber, avt_url;
    public int money, gender, soLanThang, soLanThua, soTienMax, vipPoint, type, soLuotQuay;
    public bool editedName;
}
