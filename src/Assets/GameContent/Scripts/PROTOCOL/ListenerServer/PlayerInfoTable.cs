/// <summary>
/// The per-seat record and base of OnInfoMe, so every OnInfoMe carries these fields too.
/// </summary>
public class PlayerInfoTable
{
    public string name;
    public int numCards, moneyCuoc, cardNumber, chip;
    public int[] winCards, rubbishCard, cards, cardDrop, cardDrop2, cardChiu;
    public int[][] phomPlayer, cardChanArray, cardCaArray;
    public bool isSkip, isDangXep;
}
