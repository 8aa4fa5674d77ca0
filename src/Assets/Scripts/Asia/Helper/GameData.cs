/// <summary>
/// Holds one game's names, rule text, card ranking type and cards dealt per player; the constructor
/// leaves stateGame unset, and GameIDMap fills it afterwards.
/// </summary>
public class GameData
{
    public string name;
    public string name_short;
    public string luatchoi;
    //0: A is low (A=1..K=13); otherwise 3..15 (A=14, 2=15); 2 is Chắn's own deck
    public int cardType;
    public int numberCardDeal;
    public ScreenManager.StateGame stateGame;

    public GameData(string name, string name_short, int cardType, int numberCardDeal, string luatchoi)
    {
        this.name = name;
        this.name_short = name_short;
        this.cardType = cardType;
        this.numberCardDeal = numberCardDeal;
        this.luatchoi = luatchoi;
    }
}
