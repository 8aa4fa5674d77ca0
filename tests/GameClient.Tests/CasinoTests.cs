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

    [Fact]
    public void JoinSeatsMeFirstAndTheOthersInServerOrder()
    {
        PhomController table = open<PhomController>(0);
        Assert.Equal(new[] { "me", "c", "b", "" }, System.Array.ConvertAll(table.players, p => p.isSit ? p.playerInfo.nick : ""));
        Assert.Equal("Cúc", table.players[1].commonPlayer.textName.text);
        Assert.Same(table.players[2], table.getPlayer("b"));
        Assert.True(table.getPlayer("b").playerInfo.isMaster);
    }

    // my hand is 3♠ to 2♠ (ids 0..12); b leads 5♣ (id 15)
    static SamTLMNController tienLenOnMyTurn()
    {
        SamTLMNController table = open<SamTLMNController>(1);
        table.startTableOk(new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 }, null, new[] { "b", "me", "c" });
        table.onFireCard("b", "me", new[] { 15 });
        return table;
    }

    internal static void click(SamTLMNController table, int cardId)
    {
        table.cardGroup.GetCardObjFromCardId(cardId).GetComponent<CommonCard>().OnClick();
    }

    [Fact]
    public void TienLenFireIsEnabledOnlyForCardsThatBeatTheTable()
    {
        SamTLMNController table = tienLenOnMyTurn();
        Assert.True(table.buttonBoLuot.gameObject.activeSelf);
        click(table, 0);
        Assert.False(table.buttonDanh.interactable);
        click(table, 3);
        Assert.True(table.buttonDanh.interactable);
    }

    [Fact]
    public void WhenTheOthersSkipTheLastFirerLeadsAnyCard()
    {
        SamTLMNController table = tienLenOnMyTurn();
        table.onFireCard("me", "c", new[] { 3 });
        table.onNickSkip("c", "b");
        table.onNickSkip("b", "me");
        Assert.False(table.buttonBoLuot.gameObject.activeSelf);
        click(table, 0);
        Assert.True(table.buttonDanh.interactable);
    }
}
