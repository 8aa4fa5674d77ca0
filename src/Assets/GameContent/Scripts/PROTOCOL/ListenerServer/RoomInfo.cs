/// <summary>
/// A room record held in private fields. Each field is written through its own setter, which
/// assigns the value unchanged with no checks.
/// </summary>
public class RoomInfo
{
    string name;
    int id, money, needMoney, nUser, level;

    public void setName(string name) { this.name = name; }
    public void setId(int id) { this.id = id; }
    public void setMoney(int money) { this.money = money; }
    public void setNeedMoney(int needMoney) { this.needMoney = needMoney; }
    public void setnUser(int nUser) { this.nUser = nUser; }
    public void setLevel(int level) { this.level = level; }
}
