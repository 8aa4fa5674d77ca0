using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class RoomTests
{
    static TableItem table(int money, int nUser)
    {
        return new TableItem { money = money, nUser = nUser, maxUser = 4 };
    }

    [Fact]
    public void SetListTableKeepsTwoEmptyTablesOfAKindAndFiltersByStake()
    {
        NetworkUtil.GI().close();
        Engine.Reset();
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Res.IP = "127.0.0.1";
        Res.PORT = ((IPEndPoint)listener.LocalEndpoint).Port;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "room-tests");
        GameController gc = Program.BuildScene();
        gc.screenManager.OpenStage(ScreenManager.StateGame.ROOM);
        Engine.RunFrame();
        RoomController room = gc.screenManager.room;
        List<TableItem> tables = new List<TableItem> { table(100, 0), table(100, 0), table(100, 0), table(100, 2), table(500, 0) };

        room.SetListTable(tables);
        Engine.RunFrame();
        Table[] rows = Engine.SceneObjects().Select(o => o.GetComponent<Table>()).Where(t => t != null).ToArray();
        Assert.Equal(new[] { 0, 0, 2, 0 }, rows.Select(t => t.tableItem.nUser));
        Assert.Equal(3, room.dropDown.options.Count);

        room.dropDown.value = 2;
        room.onMucCuocChange();
        room.SetListTable(tables);
        Engine.RunFrame();
        rows = Engine.SceneObjects().Select(o => o.GetComponent<Table>()).Where(t => t != null).ToArray();
        Assert.Equal(500, Assert.Single(rows).tableItem.money);
        NetworkUtil.GI().close();
        listener.Stop();
    }
}
