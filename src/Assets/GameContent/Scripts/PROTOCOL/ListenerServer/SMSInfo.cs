/// <summary>
/// Syntax, syntaxVT, port and mess strings plus two money ints.
/// </summary>
public class SMSInfo
{
    public string syntax, syntaxVT, port, mess;
    public int moneyCharge, moneyGet;
}
