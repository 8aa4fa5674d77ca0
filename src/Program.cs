/*
 * Stands in for the Unity player at the console. It reads --host, --port and --data pairs, builds
 * the scene from generated prefabs, and then runs frames at Engine.frameTime while a background
 * thread queues typed lines. A line is either quit, wait followed by seconds, or a command for
 * Run. The commands are key, which presses a key; show, which prints the visible UI; set, which
 * writes a component's field; and call, which invokes a component's method. Both set and call find
 * their target by reflection. BuildScene fills Engine.arrayLengths before it builds any prefab, so
 * every array field is sized when its prefab is made.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Plays Unity's part: builds the scene, opens the first stage and runs the frame loop with the typed commands.
public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        // Arguments are read in pairs, so a flag left without a value at the end is ignored, and
        // unknown flags are skipped. A port that is not a number makes int.Parse throw before
        // anything is built.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--host") Res.IP = args[i + 1];
            else if (args[i] == "--port") Res.PORT = int.Parse(args[i + 1]);
            else if (args[i] == "--data") Application.persistentDataPath = args[i + 1];
        }
        // the saved settings hold the password: a new data folder is its user's alone
        if (!OperatingSystem.IsWindows()) System.IO.Directory.CreateDirectory(Application.persistentDataPath, System.IO.UnixFileMode.UserRead | System.IO.UnixFileMode.UserWrite | System.IO.UnixFileMode.UserExecute);
        // The scene is built before input is read, so the first command already finds its objects.
        BuildScene();
        BlockingCollection<string> lines = new BlockingCollection<string>();
        // Console.ReadLine blocks on this thread instead of the frame loop. When input ends,
        // CompleteAdding lets the loop see that and stop.
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        Stopwatch clock = Stopwatch.StartNew();
        // next is the time at which the next frame is due, and waitUntil holds commands back
        // during a "wait".
        double next = 0, waitUntil = 0;
        while (true)
        {
            // While a wait is pending, lines stay queued but frames keep running, so timers and
            // coroutines advance.
            if (clock.Elapsed.TotalSeconds >= waitUntil)
            {
                string line;
                // At most one line is taken per frame, so each command sees the frames that the
                // one before it triggered.
                if (lines.TryTake(out line))
                {
                    if (line.Trim() == "quit") break;
                    // For example, "wait 1.5" typed at 10 s sets waitUntil to 11.5. The number is
                    // parsed with the invariant culture, so the decimal mark is a dot.
                    if (line.StartsWith("wait ")) waitUntil = clock.Elapsed.TotalSeconds + float.Parse(line.Substring(5), CultureInfo.InvariantCulture);
                    else Run(line);
                }
                else if (lines.IsCompleted) break;
            }
            Engine.RunFrame();
            // next moves on by a fixed frameTime rather than from the current time, so a slow
            // frame shortens the following sleep. A negative sleep is skipped.
            next += Engine.frameTime;
            int sleep = (int)((next - clock.Elapsed.TotalSeconds) * 1000);
            if (sleep > 0) Thread.Sleep(sleep);
        }
        // Runs GameController's quit hook once the loop ends, on quit or on end of input.
        GameController.Instance().OnApplicationQuit();
    }

    // The prefab that each prefab field takes: the component its code gets from the copy.
    static readonly Dictionary<string, Type> prefabs = new Dictionary<string, Type>
    {
        { "prefab_taixiu", typeof(TaiXiu) }, { "prefab_miniPoker", typeof(MiniPoker) }, { "prefab_trungPhucSinh", typeof(TrungPhucSinh) },
        { "prefab_quaySo", typeof(QuaySo) }, { "prefab_dialogConfirm", typeof(DialogConfirm) }, { "prefab_toast", typeof(Toast) },
        { "prefab_waiting", typeof(DialogWaiting) }, { "prefab_support", typeof(DialogSupport) }, { "prefab_setting", typeof(DialogSetting) },
        { "prefab_textfield", typeof(DialogTextField) }, { "prefab_napTien", typeof(DialogNapTien) }, { "prefab_thongTin", typeof(DialogThongTin) },
        { "prefab_doiMK", typeof(DialogDoiMK) }, { "prefab_homThu", typeof(DialogHomThu) }, { "prefab_docThu", typeof(DialogDocThu) },
        { "prefab_quest", typeof(DialogQuest) }, { "prefab_doiThuong", typeof(DialogDoiThuong) }, { "prefab_sms9029", typeof(DialogSMS9029) },
        { "prefab_ketqua", typeof(DialogKetQua) }, { "prefab_event", typeof(DialogEvent) }, { "prefab_cauthoai", typeof(DialogCauThoai) },
        { "prefab_moiban", typeof(DialogMoiBan) }, { "prefab_thayavatar", typeof(DialogThayAvatar) }, { "prefab_luatchoi", typeof(DialogLuatChoi) },
        { "prefab_BXH", typeof(DialogBXH) }, { "prefab_LicSu", typeof(DialogLichSu) }, { "prefab_RutTien", typeof(DialogRutTien) },
        { "prefab_chonDong", typeof(DialogChonDongCuoc) }, { "prefabTable", typeof(Table) }, { "prefabGiftItem", typeof(GiftItem) },
        { "prefabLichSuItem", typeof(LichSuItem) }, { "prefabQuestItem", typeof(QuestItem) }, { "prefab_sms", typeof(SMSItem) },
        { "prefab_tigia", typeof(TiGiaItem) }, { "prefab_iap", typeof(IAPItem) }, { "prefabMessItem", typeof(MessItem) },
        { "prefabKetQuaItem", typeof(KetQuaItem) }, { "prefabMoiChoiItem", typeof(MoiBanItem) }, { "prefabHistoryItem", typeof(HistoryItem) },
        { "prefabHistoryMiniPokerItem", typeof(HistoryMiniPokerItem) }, { "prefabHistoryTPSItem", typeof(HistoryTPSItem) },
        { "prefabRankItem", typeof(RankItem) }, { "prefabRankMiniPokerItem", typeof(RankMiniPokerItem) }, { "prefabRankTrungPhucSinh", typeof(RankTPSItem) },
        { "prefabChatMessageHistory", typeof(ChatMessageItem) }, { "prefab_chonDongItem", typeof(ChonDongItem) },
        { "prefabButtonLuatChoi", typeof(Button) }, { "prefabButtonQuickChat", typeof(Button) }
    };

    // The scene objects, their prefabs, and the first stage.
    public static GameController BuildScene()
    {
        foreach (string tab in new[] { "MyTab.image", "MyTab.groups", "DialogNapTien.telcos", "DialogSMS9029.telcos", "MiniPoker.imageBet", "TrungPhucSinh.imageBet", "CellEggs.images" })
        {
            // Three pages, tabs, telcos, bet images or eggs per instance.
            Engine.arrayLengths[tab] = 3;
        }
        Engine.arrayLengths["DialogEvent.eventButtons"] = Engine.arrayLengths["MiniPokerCards.cells"] = Engine.arrayLengths["ThreeCells.cellEggs"] = 5;
        // the tables: the buy-in games seat nine, the others four
        foreach (string table in new[] { "XiTo", "BaCay", "Lieng", "Joker17", "Poker" })
        {
            Engine.arrayLengths[table + "Controller.players"] = 9;
        }
        // CasinoPrefab places cardTransform[i] from players[i], so these four are never longer
        // than any table's players array, which holds four or nine.
        foreach (string part in new[] { "CasinoController.players", "CasinoController.cardTransform", "CasinoController.cardNumbers", "HasBuyInCasino.raiseButtons", "BaCayController.baCayBetButton" })
        {
            Engine.arrayLengths[part] = 4;
        }
        Engine.arrayLengths["MauBinhController.allChiText"] = 3;
        // The controller in the scene is a copy of its completed prefab.
        GameController gc = Object.Instantiate(Prefab(typeof(GameController))).GetComponent<GameController>();
        // Moving the number text under its background makes it show and hide with that background.
        gc.miniGame.textNumQS.transform.SetParent(gc.miniGame.imageBKGNum.transform, false);
        GameObject login = Prefab(typeof(LoginController));
        LoginController lc = login.GetComponent<LoginController>();
        // The login and register inputs are moved into their panels, so hiding a panel also hides
        // its fields.
        foreach (InputField f in new[] { lc.inputUsername, lc.inputPassword }) f.transform.SetParent(lc.login.transform, false);
        foreach (InputField f in new[] { lc.inputUsernameReg, lc.inputPasswordReg, lc.inputRePasswordReg }) f.transform.SetParent(lc.reg.transform, false);
        // The table order follows StateGame after LOGIN, MENU and ROOM, because ScreenManager
        // indexes prefabStages by (int)state and SetCasino adds the game id to PHOM. For example,
        // game 9 gives index 3 + 9 = 12, which is CHAN, the ChanController prefab.
        Type[] tables = { typeof(PhomController), typeof(SamTLMNController), typeof(XiToController), typeof(MauBinhController), typeof(BaCayController),
            typeof(LiengController), typeof(SamController), typeof(Joker17Controller), typeof(PokerController), typeof(ChanController) };
        // Complete runs after CasinoPrefab.Make, so the table's own prefab fields are replaced
        // from the prefabs table as well.
        gc.screenManager.prefabStages = new[] { login, Prefab(typeof(MenuController)), Prefab(typeof(RoomController)) }
            .Concat(tables.Select(t => Complete(CasinoPrefab.Make(t)))).ToArray();
        Object.Instantiate(Prefab(typeof(LoadController)));
        return gc;
    }

    static GameObject Prefab(Type type)
    {
        // Complete runs first, so that nested prefab fields are already prefabs before the parts
        // below are rearranged.
        GameObject prefab = Complete(Engine.Prefab(type));
        // the buttons that the code labels hold their label in a Text child
        Button[] labelled = type == typeof(Button) ? new[] { prefab.GetComponent<Button>() } : type == typeof(DialogEvent) ? prefab.GetComponent<DialogEvent>().eventButtons : new Button[0];
        foreach (Button b in labelled)
        {
            // One Text child is added to each labelled button.
            Engine.Prefab(typeof(Text)).transform.SetParent(b.transform, false);
        }
        if (type == typeof(DialogCauThoai)) prefab.GetComponent<DialogCauThoai>().scrollHistoryChat.AddComponent<ScrollRect>();
        TaiXiu tx = prefab.GetComponent<TaiXiu>();
        if (tx != null)
        {
            // The Tài and Xỉu labels become children of their buttons.
            Into(tx.buttonBetTai.transform, tx.textButtonTai);
            Into(tx.buttonBetXiu.transform, tx.textButtonXiu);
        }
        KetQuaItem kq = prefab.GetComponent<KetQuaItem>();
        if (kq != null)
        {
            CardGroup cg = Engine.Prefab<CardGroup>().GetComponent<CardGroup>();
            // The new CardGroup goes under the old cards object, which stays in the prefab, and
            // from then on the cards field points to the group.
            Into(kq.cards.transform, cg);
            cg.cardCommonPrefab = Engine.Prefab<CommonCard>();
            kq.cards = cg.gameObject;
        }
        // the tab pages and panels hold their parts; the profile's own-account buttons are buttons
        DialogDoiThuong dt = prefab.GetComponent<DialogDoiThuong>();
        if (dt != null)
        {
            Into(dt.common.transform, dt.image, dt.textName, dt.textPrice, dt.textSoDu);
            // The three group indices match the length of three set for "MyTab.groups".
            Into(dt.tab.groups[0].transform, dt.theCaoContent);
            Into(dt.tab.groups[1].transform, dt.vatPhamContent);
            Into(dt.tab.groups[2].transform, dt.transContent);
        }
        DialogThongTin tt = prefab.GetComponent<DialogThongTin>();
        if (tt != null)
        {
            // These objects get a Button, so they can be clicked.
            foreach (GameObject g in new[] { tt.goKichHoat, tt.goDoiMK, tt.goChangeAvatar, tt.goChangeName }) g.AddComponent<Button>();
        }
        DialogNapTien nt = prefab.GetComponent<DialogNapTien>();
        if (nt != null)
        {
            // The current telco joins the telco images under goTelco.
            Into(nt.goTelco.transform, nt.telcos.Concat(new Component[] { nt.currentTelco }).ToArray());
            Into(nt.tab.groups[0].transform, nt.inputSeri, nt.inputMaso, nt.tiGiaContent);
            Into(nt.tab.groups[1].transform, nt.smsContent, nt.textSyntax, nt.textPort);
            Into(nt.tab.groups[2].transform, nt.tiGiaIAPContent, nt.iapContent);
        }
        return prefab;
    }

    static void Into(Transform parent, params Component[] parts)
    {
        // Parenting with worldPositionStays set to false keeps each part's local position under
        // its new parent.
        foreach (Component p in parts) p.transform.SetParent(parent, false);
    }

    // A prefab as Unity's asset holds it: its prefab fields set, without the game controller and stages that the code finds or sets itself.
    static GameObject Complete(GameObject o)
    {
        // Only one MonoBehaviour per object is read, namely the one that GetComponent returns.
        MonoBehaviour mb = o.GetComponent<MonoBehaviour>();
        if (mb != null)
        {
            // GetFields with no flags returns public fields only.
            foreach (FieldInfo f in mb.GetType().GetFields())
            {
                object part = f.GetValue(mb);
                // References to the game controller or to a stage are detached and set to null. A
                // GameObject field named in prefabs is swapped for a freshly built prefab of the
                // mapped type.
                if (part is GameController || part is StageController || part is GameObject && prefabs.ContainsKey(f.Name))
                {
                    (part as GameObject ?? ((Component)part).gameObject).transform.SetParent(null);
                    f.SetValue(mb, part is GameObject ? Prefab(prefabs[f.Name]) : null);
                }
            }
        }
        for (int i = 0; i < o.transform.childCount; i++)
        {
            // The recursion reaches every child, so nested components are completed too.
            Complete(o.transform.GetChild(i).gameObject);
        }
        return o;
    }

    static void Run(string line)
    {
        // Splitting on single spaces with empty entries removed lets repeated spaces count as one.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            if (words.Length == 0) return;
            // The key name is parsed as a KeyCode enum name. A missing or unknown name throws, and
            // the catch below reports it.
            if (words[0] == "key") Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
            else if (words[0] == "show") Show();
            else if (words[0] == "set") Set(words[1], line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(2) ?? string.Empty);
            else if (words[0] == "call") Call(words[1], words.Skip(2).ToArray());
            else Console.WriteLine("unknown command: " + words[0]);
        }
        catch (Exception e)
        {
            // For a reflection call, the exception thrown inside is shown; for an argument error,
            // only its message; for anything else, the whole exception.
            Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e is ArgumentException ? e.Message : e));
        }
    }

    // "Type.member" or "Type[i].member": the i-th active component, else the active one, else the one there is.
    static Component Find(string name, out string member)
    {
        int dot = name.IndexOf('.');
        member = name.Substring(dot + 1);
        string typeName = name.Substring(0, dot);
        int index = -1;
        if (typeName.EndsWith("]"))
        {
            // For example, "Player[1].name" gives index 1, type name "Player" and member "name".
            index = int.Parse(typeName.Substring(typeName.IndexOf('[') + 1).TrimEnd(']'));
            typeName = typeName.Substring(0, typeName.IndexOf('['));
        }
        // The type is looked up in this program's assembly only, and GetComponent is made generic
        // over it so that it can be invoked on each object.
        Type type = typeof(Program).Assembly.GetType(typeName);
        MethodInfo get = typeof(GameObject).GetMethod("GetComponent", Type.EmptyTypes).MakeGenericMethod(type);
        List<Component> all = Engine.SceneObjects().Select(o => (Component)get.Invoke(o, null)).Where(c => c != null).ToList();
        List<Component> active = all.Where(c => c.gameObject.activeInHierarchy).ToList();
        if (all.Count == 0) throw new ArgumentException("no " + typeName + " in the scene");
        // An index counts only the active components. Without an index, an active component is
        // preferred, and an inactive one is used only when no active one exists.
        return index >= 0 ? active[index] : active.Count > 0 ? active[0] : all[0];
    }

    static void Set(string name, string value)
    {
        string field;
        Component c = Find(name, out field);
        // Non-public instance fields can be set as well.
        FieldInfo f = c.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        object held = f.GetValue(c);
        // For UI widgets the value goes into what they show, and the field itself keeps the same
        // widget.
        if (held is InputField) ((InputField)held).text = value;
        else if (held is Text) ((Text)held).text = value;
        else if (held is Toggle) ((Toggle)held).isOn = bool.Parse(value);
        else if (held is Slider) ((Slider)held).value = float.Parse(value, CultureInfo.InvariantCulture);
        else if (held is Dropdown) ((Dropdown)held).value = int.Parse(value);
        else f.SetValue(c, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, value) : Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
    }

    static void Call(string name, string[] args)
    {
        string method;
        Component c = Find(name, out method);
        // The first public method with this name and this argument count is called, even when
        // overloads share that count.
        MethodInfo m = c.GetType().GetMethods().First(x => x.Name == method && x.GetParameters().Length == args.Length);
        ParameterInfo[] ps = m.GetParameters();
        object[] values = new object[args.Length];
        for (int i = 0; i < args.Length; i++)
        {
            Type t = ps[i].ParameterType;
            // Arguments are converted the same way as set converts its values.
            values[i] = t.IsEnum ? Enum.Parse(t, args[i]) : Convert.ChangeType(args[i], t, CultureInfo.InvariantCulture);
        }
        object result = m.Invoke(c, values);
        // A method that returns a value has it printed, and a null result prints an empty line.
        if (m.ReturnType != typeof(void)) Console.WriteLine(result);
    }

    // A line per active object holding a Text, InputField, Toggle, Button, Dropdown, card or part-filled Image: its path, then its content.
    static void Show()
    {
        foreach (GameObject o in Engine.SceneObjects())
        {
            if (!o.activeInHierarchy) continue;
            string content = null;
            // The order of the checks matters. An InputField is shown by its text in brackets, and
            // an object that holds both a Text and a Button is shown by its text.
            if (o.GetComponent<InputField>() != null) content = "[" + o.GetComponent<InputField>().text + "]";
            else if (o.GetComponent<Text>() != null) content = o.GetComponent<Text>().text;
            else if (o.GetComponent<Toggle>() != null) content = "toggle " + o.GetComponent<Toggle>().isOn;
            else if (o.GetComponent<Dropdown>() != null) content = "dropdown " + o.GetComponent<Dropdown>().value + ": " + string.Join(" | ", o.GetComponent<Dropdown>().options.Select(x => x.text));
            else if (o.GetComponent<Button>() != null) content = o.GetComponent<Button>().interactable ? "button" : "button off";
            else if (o.GetComponent<CommonCard>() != null) content = card(o.GetComponent<CommonCard>());
            else if (o.GetComponent<Image>() != null && o.GetComponent<Image>().fillAmount < 1) content = "fill " + o.GetComponent<Image>().fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
            // other images (a seat's master and ready marks, a rank) by their picture, but not a card's own
            else if (o.GetComponent<Image>() != null && o.transform.parent?.GetComponent<CommonCard>() == null) content = "image " + (o.GetComponent<Image>().overrideSprite != null ? o.GetComponent<Image>().overrideSprite.name : "");
            if (content == null) continue;
            string path = o.name;
            // The path is built by walking up the parents to the root, joined with "/".
            for (Transform t = o.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            // where a card lies tells whose pile or phỏm it is on the table; what shows over a player (rank, money won) is on the shared PlayerState layer
            if (path.Contains("/PlayerState/") || o.GetComponent<CommonCard>() != null) content += " at " + (int)o.transform.position.x + "," + (int)o.transform.position.y;
            Console.WriteLine(path + ": " + content);
        }
    }

    // a card: the seat whose cards hold it (else the table), its face, and whether it is selected or dimmed
    static string card(CommonCard c)
    {
        // The owner is the first Player whose cardObjects list holds this card. A card that no
        // Player holds is reported as "table".
        Player owner = Engine.SceneObjects().Select(o => o.GetComponent<Player>()).FirstOrDefault(p => p != null && p.cardObjects.Contains(c.gameObject));
        // A face-down card shows "back". A card counts as dimmed when the red channel of its
        // sprite colour is below 1.
        return (owner != null ? owner.name : "table") + " card " + (c.faceState == "up" ? CardPool.Get(GameController.Instance().gameID, c.cardId).name2 : "back")
            + (c.selected ? " selected" : "") + (c.spriteCard.color.r < 1 ? " dim" : "");
    }
}
