public class StoreConfig
{
    public bool _done;
    public int status, version;

    // Store-review mode: the server marks this build as under review and the account is not activated.
    public bool offDoiTHuong() { return !_done && status == 1 && version == Res.version_code; }
}
