/// <summary>
/// A reward row whose time and names are plain strings.
/// </summary>
public class RewardItem
{
    public string name, full_name, giftname, time;
    public int price;
}
