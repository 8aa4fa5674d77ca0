/// <summary>
/// A quest record whose process and require are separate ints; nothing here compares them.
/// </summary>
public class MyQuest
{
    public int id, type, money, process, require, status;
    public string name, des;
}
