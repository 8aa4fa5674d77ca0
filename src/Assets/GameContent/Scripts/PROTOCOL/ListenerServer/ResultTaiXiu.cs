/// <summary>
/// Three sbyte faces. getRs returns "Tài" when their sum exceeds 10, so 3+4+4 gives "Tài" and 3+3+4
/// gives "Xỉu".
/// </summary>
public class ResultTaiXiu
{
    public sbyte face1, face2, face3;

    public ResultTaiXiu(sbyte face1, sbyte face2, sbyte face3)
    {
        this.face1 = face1;
        this.face2 = face2;
        this.face3 = face3;
    }

    public string getRs() { return face1 + face2 + face3 > 10 ? "Tài" : "Xỉu"; }
}
