/// <summary>
/// Sets the small, show and big card scales before base.initCasino, then reads the width entries to
/// set spacing: own cards 95% of a big width, starting one margin left of seat 0; others 30%;
/// show-down 70%, starting one margin left.
/// </summary>
public class LiengController : HasBuyInCasino
{
    //=====================================
    //              INIT
    //=====================================
    public override void initCasino()
    {
        CARD_SIZE["small"] = 4 / 10f;
        CARD_SIZE["show"] = 6 / 10f;
        CARD_SIZE["big"] = 8 / 10f;
        
        base.initCasino();
        myCardMargin = CARD_SIZE["bigWidth"] * 0.95f;
        myPlayerCardPosition = players[0].transform.position + new UnityEngine.Vector3(-myCardMargin, 0);

        cardMargin = CARD_SIZE["smallWidth"] * 0.3f;
        showDownMargin = CARD_SIZE["showWidth"] * 0.7f;
        showDownStartX = -showDownMargin;
    }
    
}
