/// <summary>
/// A pair of ints set by the constructor, nap first, then nhanduoc.
/// </summary>
public class TyGia
{
    public int nap, nhanduoc;

    public TyGia(int nap, int nhanduoc)
    {
        this.nap = nap;
        this.nhanduoc = nhanduoc;
    }
}
