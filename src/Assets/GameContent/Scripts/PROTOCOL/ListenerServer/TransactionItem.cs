/// <summary>
/// A transaction row whose status is an int.
/// </summary>
public class TransactionItem
{
    public string trans_id, giftname, request_time;
    public int status;
}
