public class InviteProfile
{
    public string name, value, full_name;

    // The invite list carries no display name: the nick stands for it.
    public InviteProfile(string name, string value, int type, bool invited, string url_avatar, sbyte gender)
    {
        this.name = full_name = name;
        this.value = value;
    }
}
