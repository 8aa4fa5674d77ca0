/*
 * Sets up casino tables for other tests: open builds a fresh scene and seats the local player at a
 * four-seat table of the given game, and click taps a SamTLMN card by its id.
 */
using UnityEngine;
using Xunit;

public class CasinoTests
{
    // A table of that game joined by "me" at server seat 2 of 4, with b (master, seat 0) and c (seat 3)
    internal static T open<T>(int gameID) where T : CasinoController
    {
        Engine.Reset();
        Res.IP = "127.0.0.1";
        Res.PORT = 1;
        GameController gc = Program.BuildScene();
        gc.gameID = gameID;
        InfoGame.mainInfo.idPlayer = "me";
        // The stage prefab is taken at PHOM's index plus the game id.
        T table = Object.Instantiate(gc.screenManager.prefabStages[(int)ScreenManager.StateGame.PHOM + gameID]).GetComponent<T>();
        Engine.RunFrame();
        table.OnJoinTableSuccess(new TableInfo
        {
            numberPlayer = 4, master = "b", timerTurnTable = 20, playerInfo = new[]
            {
                new PlayerInfo { nick = "b", posServer = 0, full_name = "Bình" },
                new PlayerInfo { nick = "me", posServer = 2, full_name = "Tôi" },
                new PlayerInfo { nick = "c", posServer = 3, full_name = "Cúc" }
            }
        });
        return table;
    }

    internal static void click(SamTLMNController table, int cardId)
    {
        table.cardGroup.GetCardObjFromCardId(cardId).GetComponent<CommonCard>().OnClick();
    }
}
