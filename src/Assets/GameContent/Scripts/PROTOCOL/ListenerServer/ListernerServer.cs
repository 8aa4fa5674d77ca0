/*
 * Turns server events into client state and UI. Most handlers read fields in a fixed order from
 * message.reader(), then do one of three things: store the values in the static InfoGame holder,
 * pack them into info objects for the current casino controller, or pass them to a dialog or the
 * screen manager. onGameID sets gameConTroller.gameID and chooses which game handler
 * ProcessHandler delegates to. That id then decides how later table and hand messages are parsed.
 * Handlers share session values through InfoGame: onInfoGame stores display flags and bet levels,
 * onLoginSuccess stores typeActive and the activation SMS, and later handlers read them back.
 * Every read consumes the stream, so each method's read order must match the message layout
 * exactly; one extra or missing read shifts every following field.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class ListernerServer : IChatListener
{
    /// <summary>
    /// Controller that reaches the screen manager, dialog manager, current casino and gameID. Every
    /// handler here depends on it, so it must be non-null from construction onward.
    /// </summary>
    GameController gameConTroller;
    /// <summary>
    /// The constructor calls initConnect at once, so the object starts receiving callbacks as soon
    /// as it is built.
    /// </summary>
    public ListernerServer(GameController mGameController)
    {
        this.gameConTroller = mGameController;
        this.initConnect();
    }
    /// <summary>
    /// Registers ProcessHandler.getInstance() with the network layer and sets this object as the
    /// listener of ProcessHandler, PHandler, TLMNHandler and XiToHandler. The game handlers then
    /// report to the same instance as the base handler.
    /// </summary>
    public void initConnect()
    {
        NetworkUtil.GI().registerHandler(ProcessHandler.getInstance());
        ProcessHandler.setListenner(this);
        PHandler.setListenner(this);
        TLMNHandler.setListenner(this);
        XiToHandler.setListenner(this);
    }

    /// <summary>
    /// The waiting dialog is hidden before the stage check, so a pending spinner is cleared even on
    /// the login screen. Outside login, the confirm button closes the network and returns to the
    /// login stage.
    /// </summary>
    public void onDisConnect()
    {
        gameConTroller.dialogManager.getDialogWaiting().OnHide();
        if (gameConTroller.screenManager.currentStage is LoginController) return;

        gameConTroller.dialogManager.getDialogConfirm().OnShowDCN("Mất kết nối đến server, vui lòng đăng nhập lại!", () => {
            NetworkUtil.GI().close();
            gameConTroller.OpenStage(ScreenManager.StateGame.LOGIN);
        });

    }
    public void onConnectionFail()
    {
    }

    /// <summary>
    /// Two parts. The try block parses the activation data. Everything after it always runs, even
    /// when parsing throws, so the menu still opens and the three follow-up requests are still
    /// sent.
    /// </summary>
    public void onLoginSuccess(Message msg)
    {
        try
        {
            // typeActive is stored before any branch so later handlers can consult it, such as
            // onProfile, onUserExitTable and onUpdateOK, which overwrites it with 9. When it is 9
            // or 10 the message carries nothing more and no prompt is built.
            sbyte typeActive = msg.reader().ReadByte();
            InfoGame.typeActive = typeActive;
            if (typeActive != 9 && typeActive != 10)
            {
                // The boolean picks the layout of what follows. When true, four strings are read:
                // syntax, syntaxVT, port, then the message text. When false, three are read:
                // syntax, port, then the message text.
                InfoGame.isActive9029 = msg.reader().ReadBoolean();
                if (InfoGame.isActive9029)
                {
                    string syntax = msg.reader().ReadUTF();
                    string syntaxVT = msg.reader().ReadUTF();
                    string port = msg.reader().ReadUTF();
                    InfoGame.activeSMS.syntax = syntax;
                    InfoGame.activeSMS.syntaxVT = syntaxVT;
                    InfoGame.activeSMS.port = port;
                    InfoGame.activeSMS.mess = msg.reader().ReadUTF();
                    // The prompt appears only when onInfoGame stored a non -1 value for the
                    // activation flag. The same stored values are reused by onUserExitTable to
                    // prompt again after leaving a table.
                    if (InfoGame.isHienActive)
                    {
                        GameController.Instance().dialogManager.getDialogSMS9029().OnShow(InfoGame.activeSMS.mess, InfoGame.activeSMS);
                    }
                }
                else
                {
                    string syntax = msg.reader().ReadUTF();
                    string port = msg.reader().ReadUTF();
                    InfoGame.activeSMS.syntax = syntax;
                    InfoGame.activeSMS.port = port;
                    InfoGame.activeSMS.mess = msg.reader().ReadUTF();
                    if (InfoGame.isHienActive)
                    {
                        // Without the 9029 variant, a plain confirm dialog sends the SMS with the
                        // stored syntax and port when the user accepts.
                        GameController.Instance().dialogManager.getDialogConfirm().OnShow(InfoGame.activeSMS.mess,
                          () =>
                          {
                              GameController.sendSMS(InfoGame.activeSMS.syntax, InfoGame.activeSMS.port);
                          });
                    }
                }
            }
        }
        catch (Exception ex) { Debug.LogException(ex); }
        // Clears the refuse-all flag on every login, so onInvite may show invitations again in the
        // new session.
        InfoGame.isTuChoiAll = false;
        // The waiting dialog is hidden in the OpenStage completion callback, so it stays visible
        // until the menu stage has opened.
        gameConTroller.screenManager.OpenStage(ScreenManager.StateGame.MENU, () =>
        {
            gameConTroller.dialogManager.getDialogWaiting().OnHide();
        });
        SendData.onSendSmsSyntax();
        SendData.getSMS9029Syntax();
        SendData.getInfoVQMM();
    }

    public void onLoginFail(int id, string info)
    {
        gameConTroller.dialogManager.getDialogWaiting().OnHide();
        gameConTroller.dialogManager.getToast().OnShow(info);
    }

    /// <summary>
    /// Each room record is read in this order: name, then byte id, int money, int needMoney, short
    /// user count, and byte level. After the loop, a join-room request is sent for the main
    /// player's name and Res.ROOMTAPSU.
    /// </summary>
    public void onListRoom(Message message)
    {
        try
        {
            // count and i share one declaration, so count is read once from the byte before the
            // first iteration.
            for (int count = message.reader().ReadByte(), i = 0; i < count; i++)
            {
                RoomInfo room = new RoomInfo();
                room.setName(message.reader().ReadUTF());
                room.setId(message.reader().ReadByte());
                room.setMoney(message.reader().ReadInt());
                room.setNeedMoney(message.reader().ReadInt());
                room.setnUser(message.reader().ReadShort());
                room.setLevel(message.reader().ReadByte());
            }
            SendData.onJoinRoom(InfoGame.mainInfo.namePlayer, Res.ROOMTAPSU);
        }
        catch (Exception ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// totalTB comes from the caller, so this method reads exactly that many table records and no
    /// count field. Filtered tables are handed to the controller only after the ROOM stage has
    /// opened.
    /// </summary>
    public void onListTable(int totalTB, Message message)
    {
        List<TableItem> listTable = new List<TableItem>();
        for (int i = 0; i < totalTB; i++)
        {
            // The try is inside the loop. An IOException on one table is logged, and the loop goes
            // on to the next index, reading from wherever the stream now stands.
            try
            {
                TableItem table = new TableItem();
                table.id = message.reader().ReadShort();
                table.status = message.reader().ReadByte();
                table.nUser = message.reader().ReadByte();
                table.isLock = message.reader().ReadByte();
                table.money = message.reader().ReadInt();
                table.needMoney = message.reader().ReadInt();
                table.maxMoney = message.reader().ReadInt();
                table.maxUser = message.reader().ReadByte();
                // Filter rule. Tables with money under 50 are kept whenever onInfoGame enabled the
                // small-table flag. Any other table is kept only when the player's money lies
                // within the min and max of the bet level InfoGame.getMucCuocInfo returns for that
                // table's money. Example: a player with 10000 and a level range of 5000 to 200000
                // sees the table; a player with 3000 does not.
                if (table.money < 50 && InfoGame.isHienBanNho)
                    listTable.Add(table);
                else
                {
                    if (InfoGame.mainInfo.money >= InfoGame.getMucCuocInfo(table.money).minMoney &&
                       InfoGame.mainInfo.money <= InfoGame.getMucCuocInfo(table.money).maxMoney)
                       listTable.Add(table);
                }

                
            }
            catch (System.IO.IOException ex) { Debug.LogException(ex); }
        }
        // SetListTable runs inside the stage-open callback, after the waiting dialog is hidden, so
        // the list is set once the ROOM stage exists.
        gameConTroller.screenManager.OpenStage(ScreenManager.StateGame.ROOM, () =>
        {
            gameConTroller.dialogManager.getDialogWaiting().OnHide();
            gameConTroller.SetListTable(listTable);
        });
    }

    /// <summary>
    /// Both calls read the same message in sequence. The game id must be consumed first, and it
    /// also selects the game handler, before onListRoom parses the room records that follow it.
    /// </summary>
    public void onJoinGame(Message message)
    {
        onGameID(message);
        onListRoom(message);
    }

    /// <summary>
    /// posServer is copied from pos because the server seat is kept unchanged, while pos may be
    /// remapped by the casino.
    /// </summary>
    public void onUserJoinTable(int tbid, string nick, sbyte pos, int money, sbyte gender, int folowmoney, string full_name, string urlAvatar)
    {
        PlayerInfo playerInfo = new PlayerInfo()
        {
            url_avatar = urlAvatar,
            nick = nick,
            money = money,
            pos = pos,
            posServer = pos,
            gender = gender,
            folowMoney = folowmoney,
            full_name = full_name
        };
        // The second argument is the server seat of players[0]. That is the slot
        // onUpdateMoneyMessage updates for the signed-in user, so it serves as the reference seat
        // when setPlayerInfo places the newcomer.
        gameConTroller.screenManager.currentCasino.setPlayerInfo(playerInfo, gameConTroller.screenManager.currentCasino.players[0].playerInfo.posServer);
    }

    public void onUserExitTable(int idTb, string master, string nick)
    {
        // The nick is compared with the main player's idPlayer. Only when the leaver is the
        // signed-in user does the client reset the table and return to the stage stored in
        // backState.
        if (nick.Equals(InfoGame.mainInfo.idPlayer))
        {
            gameConTroller.screenManager.currentCasino.resetData();
            gameConTroller.dialogManager.getDialogWaiting().OnHide();
            gameConTroller.screenManager.OpenStage(gameConTroller.screenManager.backState, null);
            // After leaving, the activation prompt from onLoginSuccess is shown again. The
            // conditions are the same: typeActive is neither 9 nor 10 and isHienActive is on.
            // isActive9029 picks the SMS dialog or the plain confirm.
            if (InfoGame.typeActive != 9 && InfoGame.typeActive != 10 && InfoGame.isHienActive)
            {
                if (InfoGame.isActive9029)
                {
                    GameController.Instance().dialogManager.getDialogSMS9029().OnShow(InfoGame.activeSMS.mess, InfoGame.activeSMS);
                }
                else
                {
                    GameController.Instance().dialogManager.getDialogConfirm().OnShow(InfoGame.activeSMS.mess,
                              () =>
                              {
                                  GameController.sendSMS(InfoGame.activeSMS.syntax, InfoGame.activeSMS.port);
                              });
                }
            }


        }
        else
        {
            // Another player left. They are removed from the table, and the master nick from the
            // message is stored both in tableInfo and through setMaster, since the leaver may have
            // been the master.
            gameConTroller.screenManager.currentCasino.removePlayer(nick);
            gameConTroller.screenManager.currentCasino.tableInfo.master = master;
            gameConTroller.screenManager.currentCasino.setMaster(master);
        }
    }

    public void onJoinRoomFail(string info)
    {
    }

    /// <summary>
    /// Parses the table header, then playerLength player records. Each record is read as nick, pos,
    /// money, gender, ready flag, follow money, full name and avatar URL. SetCasino uses
    /// gameConTroller.gameID, so onGameID must already have run.
    /// </summary>
    public void onJoinTableSuccess(Message message)
    {
        try
        {
            TableInfo tableInfo = new TableInfo();
            tableInfo.numberPlayer = message.reader().ReadByte();
            tableInfo.idTable = message.reader().ReadShort();
            tableInfo.moneyTable = message.reader().ReadInt();
            tableInfo.rule = message.reader().ReadByte();
            tableInfo.master = message.reader().ReadUTF();
            tableInfo.playerLength = message.reader().ReadByte();
            tableInfo.timerTurnTable = message.reader().ReadInt();
            tableInfo.isPlaying = message.reader().ReadBoolean();
            tableInfo.currentMinMoney = message.reader().ReadInt();
            tableInfo.currentMaxMoney = message.reader().ReadInt();
            // The array is sized from the playerLength byte, and the loop fills every slot, so the
            // casino receives no null entries.
            tableInfo.playerInfo = new PlayerInfo[tableInfo.playerLength];
            for (int i = 0; i < tableInfo.playerLength; i++)
            {
                 PlayerInfo playerInfo = tableInfo.playerInfo[i] = new PlayerInfo();
                 playerInfo.nick = message.reader().ReadUTF();
                 playerInfo.pos = message.reader().ReadByte();
                 playerInfo.posServer = playerInfo.pos;
                 playerInfo.money = message.reader().ReadInt();
                 playerInfo.gender = message.reader().ReadByte();
                 playerInfo.isReady = message.reader().ReadBoolean();
                 playerInfo.folowMoney = message.reader().ReadInt();
                 playerInfo.full_name = message.reader().ReadUTF();
                 playerInfo.url_avatar = message.reader().ReadUTF();
            }
            // OnJoinTableSuccess is deferred to the SetCasino callback, so the table data is
            // applied only to the casino that SetCasino prepares for this game id and player
            // count.
            gameConTroller.screenManager.SetCasino(gameConTroller.gameID, tableInfo.numberPlayer, delegate ()
             {
                 gameConTroller.screenManager.currentCasino.OnJoinTableSuccess(tableInfo);
                 gameConTroller.dialogManager.getDialogWaiting().OnHide();

             });
        }
        catch (System.IO.IOException ex) { Debug.LogException(ex); }
    }

    public void onJoinTableFail(string info)
    {
        gameConTroller.dialogManager.getDialogWaiting().OnHide();
        gameConTroller.dialogManager.getDialogConfirm().OnShow(info);
    }

    /// <summary>
    /// Overwrites the shared InfoGame.mainInfo in wire order. onDetailUser reads the first nine
    /// fields with the same layout into a separate object. The event dialog opens when onNewEvent
    /// has already filled listEvent.
    /// </summary>
    public void onProfile(Message msg)
    {
        try
        {
            InfoGame.mainInfo.idPlayer = msg.reader().ReadUTF();
            InfoGame.mainInfo.money = msg.reader().ReadInt();
            InfoGame.mainInfo.namePlayer = msg.reader().ReadUTF();
            InfoGame.mainInfo.gender = msg.reader().ReadByte();
            InfoGame.mainInfo.soLanThang = msg.reader().ReadInt();
            InfoGame.mainInfo.soLanThua = msg.reader().ReadInt();
            InfoGame.mainInfo.soTienMax = msg.reader().ReadInt();
            InfoGame.mainInfo.vipPoint = msg.reader().ReadInt();
            InfoGame.mainInfo.LanDangNhapCuoi = msg.reader().ReadUTF();
            InfoGame.mainInfo.phoneNumber = msg.reader().ReadUTF();
            InfoGame.mainInfo.type = msg.reader().ReadInt();
            InfoGame.mainInfo.editedName = msg.reader().ReadBoolean();
            InfoGame.mainInfo.soLuotQuay = msg.reader().ReadInt();
            InfoGame.mainInfo.avt_url = msg.reader().ReadUTF();
            if (InfoGame.listEvent.Count > 0)
            {
                gameConTroller.dialogManager.getDialogEvent().OnShow();
            }
            // The store-config done flag is false unless typeActive, as stored by onLoginSuccess
            // or onUpdateOK, is 9 or 10. The current stage then re-applies it through
            // initStoreConfig.
            if (InfoGame.typeActive != 9 && InfoGame.typeActive != 10)
            {
                InfoGame.storeConfig._done = false;
            }
            else
            {
                InfoGame.storeConfig._done = true;
            }
            gameConTroller.screenManager.currentStage.initStoreConfig();
        }
        catch (System.IO.IOException ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// The waiting dialog is hidden and the reason is shown before the casino is told, so the UI is
    /// freed whatever the casino's onStartFail does.
    /// </summary>
    public void onStartFail(string info)
    {
        gameConTroller.dialogManager.getDialogWaiting().OnHide();
        gameConTroller.dialogManager.getDialogConfirm().OnShow(info);
        gameConTroller.screenManager.currentCasino.onStartFail();
    }

    /// <summary>
    /// The layout is an int card count, that many signed bytes widened to int card values, a byte
    /// player count and the player nicks. The message is also passed on, so startTableOk can read
    /// any game-specific fields that follow.
    /// </summary>
    public void onStartSuccess(Message message)
    {
        try
        {
            // The one-slot array is replaced once the real count is known. The array passed on
            // always has countCard entries.
            int[] userCards = new int[1];
            int countCard = message.reader().ReadInt();
            sbyte[] sbytes = new sbyte[countCard];
            message.reader().Read(sbytes, 0, countCard);
            userCards = new int[sbytes.Length];
            for (int i = 0; i < sbytes.Length; i++)
            {
                userCards[i] = sbytes[i];
            }
            int nPlay = message.reader().ReadByte();
            string[] playingName = new string[nPlay];
            for (int i = 0; i < nPlay; i++)
            {
                playingName[i] = message.reader().ReadUTF();
            }
            gameConTroller.dialogManager.getDialogWaiting().OnHide();
            gameConTroller.screenManager.currentCasino.startTableOk(userCards, message, playingName);
        }
        catch (IOException ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// Used when the local user only watches. No cards are read, and startTableOk gets an empty
    /// card array with the playing names.
    /// </summary>
    public void onStartForView(Message message)
    {
        try
        {
            int nPlay = message.reader().ReadByte();
            string[] playingName = new string[nPlay];
            for (int i = 0; i < nPlay; i++)
            {
                playingName[i] = message.reader().ReadUTF();
            }
            int[] userCards = new int[0];
            gameConTroller.screenManager.currentCasino.startTableOk(userCards, message, playingName);
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    public void onSetTurn(Message message)
    {
        try
        {
            string nickName = message.reader().ReadUTF();
            // Only games 8, 5, Res.XITO and 7 carry a turn-time int after the nick, and they get
            // the two-argument setTurn. Every other game reads just the nick.
            if (new List<int> { 8, 5, Res.XITO, 7 }.IndexOf(gameConTroller.gameID) != -1)
            {
                int time = message.reader().ReadInt();
                gameConTroller.screenManager.currentCasino.setTurn(nickName, time);
            }
            else gameConTroller.screenManager.currentCasino.setTurn(nickName);
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    public void onFireCard(string nick, string turnname, int[] card)
    {
        gameConTroller.screenManager.currentCasino.onFireCard(nick, turnname, card);
    }

    public void onFireCardFail()
    {
        gameConTroller.screenManager.currentCasino.onFireCardFail();
    }

    /// <summary>
    /// Only Res.XITO and Res.PHOM are handled. For any other game id the call does nothing.
    /// </summary>
    public void onGetCardNocSuccess(string nick, int card)
    {
        switch (gameConTroller.gameID)
        {
            case Res.XITO:
                (gameConTroller.screenManager.currentCasino as XiToController).onGetCardNoc(nick, card);
                break;
            case Res.PHOM:
                (gameConTroller.screenManager.currentCasino as PhomController).onGetCardNoc(nick, card);
                break;
        }
    }

    /// <summary>
    /// Requires the current casino to be a PhomController. The as cast gives null for any other
    /// casino type, and the call then throws.
    /// </summary>
    public void onEatCardSuccess(string eater, string eatenFrom, int card)
    {
        (gameConTroller.screenManager.currentCasino as PhomController).onEatCardSuccess(eater, eatenFrom, card);
    }

    public void onBalanceCard(string from, string to, int card)
    {
        (gameConTroller.screenManager.currentCasino as PhomController).onBalanceCard(from, to, card);
    }

    /// <summary>
    /// A leading short is read and discarded. Then a byte count of nick and ready-flag pairs
    /// follows, each applied to the casino as it is read.
    /// </summary>
    public void onReady(Message message)
    {
        try
        {
            message.reader().ReadShort();
            int sumTable = message.reader().ReadByte();
            for (int i = 0; i < sumTable; i++)
            {
                string nameNick = message.reader().ReadUTF();
                bool isReady = message.reader().ReadBoolean();
                gameConTroller.screenManager.currentCasino.onReady(nameNick, isReady);
            }
        }
        catch (IOException ex) { Debug.LogException(ex); }
    }

    public void onPlayerBaoU(int type, string nick)
    {
        (gameConTroller.screenManager.currentCasino as PhomController).onPlayerBaoU(type, nick);
    }

    /// <summary>
    /// A count of -1 marks failure, and only a reason string follows. Otherwise each card is read
    /// as a card byte, the nick it goes to and a phom index byte.
    /// </summary>
    public void onAttachCard(Message message)
    {
        try
        {
            sbyte numCard = message.reader().ReadByte();
            if (numCard == -1)
            {
                string info = message.reader().ReadUTF();
                (gameConTroller.screenManager.currentCasino as PhomController).onAttachCardFailed(info);
            }
            else
            {
                InfoCardGui[] arrayCard = new InfoCardGui[numCard];
                for (int i = 0; i < numCard; i++)
                {
                    InfoCardGui c = arrayCard[i] = new InfoCardGui();
                    c.card = message.reader().ReadByte();
                    c.guiToi = message.reader().ReadUTF();
                    c.phomIndex = message.reader().ReadByte();
                }
                (gameConTroller.screenManager.currentCasino as PhomController).onAttachCard(arrayCard);
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// The cards come as an int length and raw signed bytes, which are widened one by one to ints
    /// for AllCardFinish.
    /// </summary>
    public void onAllCardPlayerFinish(Message message)
    {
        try
        {
            string nick = message.reader().ReadUTF();
            int arrlc = message.reader().ReadInt();
            sbyte[] card = new sbyte[arrlc];
            message.reader().Read(card, 0, arrlc);
            int[] userCards = new int[card.Length];
            for (int i = 0; i < card.Length; i++)
            {
                userCards[i] = card[i];
            }
            gameConTroller.screenManager.currentCasino.AllCardFinish(nick, userCards);
        }
        catch (System.IO.IOException ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// There is no try here, so a read error propagates to the caller. Each entry is read as name,
    /// rank byte and money, plus a score int only when gameID is 4, and the whole message then goes
    /// to OnFinishGame.
    /// </summary>
    public void onFinishGame(Message message)
    {
        int size = message.reader().ReadByte();
        PlayerInfoOver[] arrplinOver = new PlayerInfoOver[size];
        for (int i = 0; i < size; i++)
        {
            arrplinOver[i] = new PlayerInfoOver();
            arrplinOver[i].name = message.reader().ReadUTF();
            arrplinOver[i].rank = message.reader().ReadByte();
            arrplinOver[i].money = message.reader().ReadInt();
            if (gameConTroller.gameID == 4)
                arrplinOver[i].score = message.reader().ReadInt();
        }
        gameConTroller.screenManager.currentCasino.OnFinishGame(arrplinOver, message);
    }

    public void onDropPhomSuccess(string nick, int[][] arrayPhom)
    {
        (gameConTroller.screenManager.currentCasino as PhomController).onDropPhomSuccess(nick, arrayPhom);
    }

    public void onDropPhomChanSuccess(string nick, int[] cards)
    {
    }

    /// <summary>
    /// An invitation is dropped if its game id is not in CONST.GAME_AVAILABLE. It is shown only
    /// when the invite setting is on, refuse-all is off and no confirm dialog is already open, so
    /// one invitation never replaces another.
    /// </summary>
    public void onInvite(string nickInvite, sbyte gameid, short roomid, short tblid, int money, int minMoney, int maxMoney)
    {
        if (CONST.GAME_AVAILABLE.IndexOf(gameid) == -1) return;
        string nameGame = "Game " + GameIDMap.Get(gameid).name;
        if (InfoGame.Setting.nhanLoiMoiChoi && !InfoGame.isTuChoiAll && !gameConTroller.dialogManager.getDialogConfirm().isShowing)
        {
            gameConTroller.dialogManager.getDialogConfirm().OnShow(nickInvite + " mời bạn đánh " + nameGame + ", mức cược là " + FormatUtil.formatMoneyDetail(money) + ", bạn có đồng ý không?",
                () =>
                {
                    // A maxMoney of -1 means there is no buy-in range, so acceptance is sent at
                    // once with -1 as the amount. Otherwise the withdraw dialog limits the amount
                    // to minMoney..maxMoney and sends the chosen value.
                    if (maxMoney == -1)
                    {
                        SendData.onAcceptInviteFriend(gameid, roomid, tblid, -1);
                        gameConTroller.dialogManager.getDialogWaiting().OnShow();
                    }
                    else
                    {
                        gameConTroller.dialogManager.getDialogWaiting().OnHide();
                        gameConTroller.dialogManager.getDialogRutTien().OnShow(minMoney, maxMoney, (int money) =>
                        {
                            gameConTroller.dialogManager.getDialogWaiting().OnShow();
                            SendData.onAcceptInviteFriend(gameid, roomid, tblid, money);
                        });
                    }
                });

            // setType(1) is called after OnShow on the same confirm dialog, so the type applies to
            // the invitation just shown.
            gameConTroller.dialogManager.getDialogConfirm().setType(1);
        }
    }

    /// <summary>
    /// Shows the server's text, then switches the login screen to its login form, so the user can
    /// sign in with the new account.
    /// </summary>
    public void onRegSuccess(Message msg)
    {
        try
        {
            gameConTroller.dialogManager.getDialogWaiting().OnHide();
            string alertMsg = msg.reader().ReadUTF();
            gameConTroller.dialogManager.getDialogConfirm().OnShow(alertMsg);
            gameConTroller.screenManager.login.toLogin();
        }
        catch (IOException ex) { Debug.LogException(ex); }
    }

    public void onRegFail(string info)
    {
        gameConTroller.dialogManager.getDialogWaiting().OnHide();
        gameConTroller.dialogManager.getDialogConfirm().OnShow(info);
    }

    public void onKickOK()
    {
    }

    public void onSysKick()
    {
    }

    public void onChatMessage(string nick, string msg, bool isOut)
    {
        gameConTroller.screenManager.currentCasino.onMsgChat(nick, msg);
    }

    /// <summary>
    /// This overload only closes the connection. The version, link and description are not used.
    /// </summary>
    public void onUpdateVersion(string version, string link, string decription)
    {
        NetworkUtil.GI().close();
    }

    public void onUpdateProfile(int code, string info)
    {
    }

    /// <summary>
    /// Reads count records, each as an int id, sender, time text, content, read byte and type byte.
    /// Unread entries are moved forward before the list is handed to the mailbox dialog.
    /// </summary>
    public void onInboxMessage(Message message)
    {
        try
        {
            int count = message.reader().ReadByte();
            MessInfo[] arrMessInfo = new MessInfo[count];
            for (int i = 0; i < count; i++)
            {
                MessInfo m = new MessInfo();
                m.id = message.reader().ReadInt();
                m.guitu = message.reader().ReadUTF();
                m.guiLuc = message.reader().ReadUTF();
                m.noiDung = message.reader().ReadUTF();
                m.isread = message.reader().ReadByte();
                m.type = message.reader().ReadByte();
                arrMessInfo[i] = m;
            }
            // Each outer pass walks from the end toward i and swaps any entry whose isread is 0
            // with its left neighbour, so unread mail drifts to the front. Example: [read A,
            // unread B, read C] becomes [B, A, C] on the i = 0 pass.
            for (int i = 0; i < arrMessInfo.Length; i++)
            {
                for (int j = arrMessInfo.Length - 1; j > i; j--)
                {
                    if (arrMessInfo[j].isread == 0)
                    {
                        MessInfo mtemp = arrMessInfo[j];
                        arrMessInfo[j] = arrMessInfo[j - 1];
                        arrMessInfo[j - 1] = mtemp;
                    }
                }
            }
            List<MessInfo> inboxMess = new List<MessInfo>();
            for (int i = 0; i < arrMessInfo.Length; i++)
            {
                inboxMess.Add(arrMessInfo[i]);
            }
            gameConTroller.dialogManager.getDialogWaiting().OnHide();
            // An empty inbox gives a toast instead of opening the mailbox dialog.
            if (inboxMess.Count > 0)
            {
                gameConTroller.dialogManager.getDialogHomThu().OnShow(inboxMess);
            }
            else
            {
                gameConTroller.dialogManager.getToast().OnShow("Bạn không có thư nào để đọc!");
            }
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    public void onDelMessage(Message message)
    {
       
    }

    /// <summary>
    /// Decrements the unread counter set by onUnReadMessage or onGetAlertLink, and stops at zero.
    /// </summary>
    public void onReadMessage(Message message)
    {
        if (InfoGame.alertInfo.numMess > 0)
        {
            InfoGame.alertInfo.numMess--;
        }
    }

    public void onUnReadMessage(Message messge)
    {
        try
        {
            InfoGame.alertInfo.numMess = messge.reader().ReadInt();
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// A first byte of -99 means the real game id is in the next byte. A further byte is skipped
    /// and a text is logged. Whatever id results is kept even if a later read throws, and it still
    /// drives the handler choice below.
    /// </summary>
    public void onGameID(Message message)
    {
        try
        {
            gameConTroller.gameID = message.reader().ReadByte();
            if (gameConTroller.gameID == -99)
            {
                gameConTroller.gameID = message.reader().ReadByte();
                message.reader().ReadByte();
                string mess = message.reader().ReadUTF();
                CONST.DeoLog(mess);
            }
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
        // Selects the game handler for ProcessHandler. Res.PHOM and 9 use PHandler, 1, 4 and 6 use
        // TLMNHandler, and Res.XITO, 5, 7 and 8 use XiToHandler. For 3, 10 and any other id no
        // setSecondHandler call is made here.
        switch (gameConTroller.gameID)
        {
            case Res.PHOM:
                ProcessHandler.setSecondHandler(PHandler.getInstance());
                break;
            case 1:
                ProcessHandler.setSecondHandler(TLMNHandler.getInstance());
                break;
            case 6:
                ProcessHandler.setSecondHandler(TLMNHandler.getInstance());
                break;
            case 4:
                ProcessHandler.setSecondHandler(TLMNHandler.getInstance());
                break;
            case Res.XITO:
                ProcessHandler.setSecondHandler(XiToHandler.getInstance());
                break;
            case 5:
                ProcessHandler.setSecondHandler(XiToHandler.getInstance());
                break;
            case 8:
                ProcessHandler.setSecondHandler(XiToHandler.getInstance());
                break;
            case 3:
                break;
            case 10:
                break;
            case 7:
                ProcessHandler.setSecondHandler(XiToHandler.getInstance());
                break;
            case 9:
                ProcessHandler.setSecondHandler(PHandler.getInstance());
                break;
        }
    }

    /// <summary>
    /// A type of 0 shows the text in a modal confirm. Any other type shows a toast. The waiting
    /// dialog is hidden first in both cases.
    /// </summary>
    public void onMessageServer(string info, sbyte type)
    {
        gameConTroller.dialogManager.getDialogWaiting().OnHide();
        if (type == 0)
        {
            gameConTroller.dialogManager.getDialogConfirm().OnShow(info);
        }
        else
        {
            gameConTroller.dialogManager.getToast().OnShow(info);
        }
    }

    public void onMsgChat(string from, string msg)
    {
    }

    public void onSetMoneyTable(int money)
    {
    }

    /// <summary>
    /// Fills a fresh MainInfo for the details dialog and leaves InfoGame.mainInfo untouched. The
    /// field order matches the first nine fields of onProfile.
    /// </summary>
    public void onDetailUser(Message message)
    {
        try
        {
            MainInfo mainInfo = new MainInfo();
            mainInfo.idPlayer = message.reader().ReadUTF();
            mainInfo.money = message.reader().ReadInt();
            mainInfo.namePlayer = message.reader().ReadUTF();
            mainInfo.gender = message.reader().ReadByte();
            mainInfo.soLanThang = message.reader().ReadInt();
            mainInfo.soLanThua = message.reader().ReadInt();
            mainInfo.soTienMax = message.reader().ReadInt();
            mainInfo.vipPoint = message.reader().ReadInt();
            mainInfo.LanDangNhapCuoi = message.reader().ReadUTF();
            gameConTroller.dialogManager.getDialogThongTin().OnShow(mainInfo);
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    public void onInfoSMS(Message message)
    {
        try
        {
            int count = message.reader().ReadByte();
            // The list is cleared before parsing, so the cleared list stays if a read fails part
            // way.
            InfoGame.smsInfo.Clear();
            for (int i = 0; i < count; i++)
            {
                SMSInfo sms = new SMSInfo();
                sms.moneyCharge = message.reader().ReadInt();
                sms.moneyGet = message.reader().ReadInt();
                sms.syntax = message.reader().ReadUTF();
                // The port arrives as a short and is stored as text by concatenating it with an
                // empty string, e.g. 8x85 as a short becomes the string "8x85" with the same
                // digits.
                sms.port = message.reader().ReadShort() + string.Empty;

                InfoGame.smsInfo.Add(sms);
            }
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    public void onSetNewMaster(string nick)
    {
    }

    /// <summary>
    /// Requires the current casino to be a HasBuyInCasino. Any other casino type gives null from
    /// the as cast.
    /// </summary>
    public void onNickCuoc(int moneyInPot, int soTienTo, int moneyBoRa, string nick, string turnName, int moneyCuoc)
    {
        (gameConTroller.screenManager.currentCasino as HasBuyInCasino).onNickCuoc(moneyInPot, soTienTo, moneyBoRa, nick, turnName, moneyCuoc);
    }

    public void onNickTheo(int money, string nick, string turnName, int moneyCuoc)
    {
        (gameConTroller.screenManager.currentCasino as HasBuyInCasino).onHaveNickTheo(money, nick, turnName, moneyCuoc);
    }

    /// <summary>
    /// The two-argument overload goes to the base casino. The overload with moneyCuoc goes to
    /// HasBuyInCasino instead.
    /// </summary>
    public void onNickSkip(string nick, string turnName)
    {
        gameConTroller.screenManager.currentCasino.onNickSkip(nick, turnName);
    }

    public void onNickSkip(string nick, string turnName, int moneyCuoc)
    {
        (gameConTroller.screenManager.currentCasino as HasBuyInCasino).onNickSkip(nick, turnName, moneyCuoc);
    }

    /// <summary>
    /// Money updates for other players are ignored here. For the signed-in user, the stored money
    /// is always updated, and the seat in players[0] only when a casino is open.
    /// </summary>
    public void onUpdateMoneyMessage(string idPlayer, int money)
    {
        if (idPlayer.Equals(InfoGame.mainInfo.idPlayer))
        {
            InfoGame.mainInfo.money = money;
            if (gameConTroller.screenManager.currentCasino != null)
            {
                gameConTroller.screenManager.currentCasino.players[0].setMoney(money);
            }
        }
    }

    /// <summary>
    /// The network is closed before the fields are read, so the session ends even if parsing fails.
    /// The byte is only logged, and the link opens when the user confirms.
    /// </summary>
    public void onUpdateVersion(Message message)
    {
        try
        {
            NetworkUtil.GI().close();
            sbyte b = message.reader().ReadByte();
            string linkUpdate = message.reader().ReadUTF();
            string mess = message.reader().ReadUTF();
            CONST.DeoLog(b + string.Empty);
            gameConTroller.dialogManager.getDialogWaiting().OnHide();
            gameConTroller.dialogManager.getDialogConfirm().OnShow(mess, () =>
            {
                Application.OpenURL(linkUpdate);

            });
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }
    /// <summary>
    /// The waiting dialog is hidden before parsing. A count of 1 means the account was found and
    /// SMS settings follow, with or without syntaxVT depending on the 9029 flag. Any other count
    /// shows the wrong-username toast.
    /// </summary>
    public void onGetPass(Message message)
    {
        gameConTroller.dialogManager.getDialogWaiting().OnHide();
        try {

            int count = message.reader().ReadByte();
            if (count == 1)
            {
                InfoGame.isGetPass9029 = message.reader().ReadBoolean();
                if (InfoGame.isGetPass9029)
                {
                    
                    InfoGame.getPassSMS.syntax = message.reader().ReadUTF();
                    InfoGame.getPassSMS.syntaxVT = message.reader().ReadUTF();
                    
                    InfoGame.getPassSMS.moneyCharge = message.reader().ReadInt();
                    InfoGame.getPassSMS.port = message.reader().ReadUTF();

                }else {
                    InfoGame.getPassSMS.syntax = message.reader().ReadUTF();
                    InfoGame.getPassSMS.moneyCharge = message.reader().ReadInt();
                    InfoGame.getPassSMS.port = message.reader().ReadUTF();

                }
                // The fee in the message is moneyCharge formatted without a unit by FormatUtil,
                // with the currency text added after it.
                string mess = "Chương trình sẽ gửi tin nhắn để lấy lại mật khẩu (phí " + FormatUtil.formatMoneyDetailNoUnit(InfoGame.getPassSMS.moneyCharge) + " VNĐ), bạn có đồng ý không?";
                if (InfoGame.isGetPass9029)
                {
                    gameConTroller.dialogManager.getDialogSMS9029().OnShow(mess, InfoGame.getPassSMS);
                }
                else
                {

                    gameConTroller.dialogManager.getDialogConfirm().OnShow(mess,
                     () =>
                      {
                          GameController.sendSMS(InfoGame.getPassSMS.syntax, InfoGame.getPassSMS.port);
                      });
                }
            }
            else
            {
                gameConTroller.dialogManager.getToast().OnShow("Tên đăng nhập không đúng!");
            }
        }catch(System.Exception ex){Debug.LogException(ex);}
    }

    /// <summary>
    /// A count of 0 shows a message that everyone is already at a table. For a positive count each
    /// entry is read as nick, money, gender and avatar URL, and the money is preformatted for the
    /// invite dialog. A negative count only hides the waiting dialog.
    /// </summary>
    public void onListInvite(Message msg)
    {
        try
        {
            short count = msg.reader().ReadShort();
            List<InviteProfile> listInviteProfile = new List<InviteProfile>();
            gameConTroller.dialogManager.getDialogWaiting().OnHide();
            if (count == 0)
            {
                gameConTroller.dialogManager.getDialogConfirm().OnShow("Mọi người đều đã vào bàn chơi!");
            }
            else if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    string nick = msg.reader().ReadUTF();
                    int money = msg.reader().ReadInt();
                    sbyte gender = msg.reader().ReadByte();
                    string url_avatar = msg.reader().ReadUTF();

                    // The 0 and false arguments are fixed for every entry. Only the nick,
                    // formatted money, avatar and gender come from the message.
                    InviteProfile inviteProfile = new InviteProfile(nick, FormatUtil.formatMoney(money), 0, false, url_avatar, gender);
                    listInviteProfile.Add(inviteProfile);
                }
                gameConTroller.dialogManager.getDialogMoiBan().OnShow(listInviteProfile);
            }
        }
        catch (IOException ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// There is no try, so read errors propagate. The current casino must be a PokerController.
    /// </summary>
    public void onInfoPockerTbale(Message message)
    {
        string bName = message.reader().ReadUTF();
        string turnName = message.reader().ReadUTF();
        int turnTime = message.reader().ReadInt();
        (gameConTroller.screenManager.currentCasino as PokerController).onInfo(bName, turnName, turnTime);

    }

    public void onAddCardTbl(Message message)
    {
        int cLength = message.reader().ReadInt();
        int[] cards = new int[cLength];
        message.reader().Read(cards, 0, cLength);
        (gameConTroller.screenManager.currentCasino as PokerController).onAddCardTbl(cards);
    }

    public void onChangeRuleTbl(sbyte rule)
    {
    }

    /// <summary>
    /// The layout for one player is nick, money and follow money, the same as each entry of
    /// onUpdateMoneyTbl.
    /// </summary>
    public void onUpdateMoneyTblNonEff(Message message)
    {
        PlayerInfo playerInfo = new PlayerInfo();
        playerInfo.nick = message.reader().ReadUTF();
        playerInfo.money = message.reader().ReadInt();
        playerInfo.folowMoney = message.reader().ReadInt(); ;
        gameConTroller.screenManager.currentCasino.onUpdateMoneyTblNonEff(playerInfo);
    }

    /// <summary>
    /// A byte count of nick, money and follow-money entries is read, and the whole array reaches
    /// the casino in one call.
    /// </summary>
    public void onUpdateMoneyTbl(Message message)
    {
        int length = message.reader().ReadByte();
        PlayerInfo[] playerInfos = new PlayerInfo[length];
        for (int i = 0; i < playerInfos.Length; i++)
        {
            PlayerInfo playerInfo = playerInfos[i] = new PlayerInfo();
            playerInfo.nick = message.reader().ReadUTF();
            playerInfo.money = message.reader().ReadInt();
            playerInfo.folowMoney = message.reader().ReadInt(); ;
        }
        gameConTroller.screenManager.currentCasino.onUpdateMoneyTbl(playerInfos);
    }

    /// <summary>
    /// Reads tableCount records with the same layout and filter as onListTable, but replaces the
    /// list in place without changing stage. The catch is outside the loop, so one IOException
    /// drops the whole update and leaves the waiting dialog up.
    /// </summary>
    public void onUpdateRoom(int tableCount, Message message)
    {
        try
        {
            List<TableItem> listTable = new List<TableItem>();
            for (int i = 0; i < tableCount; i++)
            {
                TableItem table = new TableItem();
                table.id = message.reader().ReadShort();
                table.status = message.reader().ReadByte();
                table.nUser = message.reader().ReadByte();
                table.isLock = message.reader().ReadByte();
                table.money = message.reader().ReadInt();
                table.needMoney = message.reader().ReadInt();
                table.maxMoney = message.reader().ReadInt();
                table.maxUser = message.reader().ReadByte();
                if (table.money < 50 && InfoGame.isHienBanNho)
                    listTable.Add(table);
                else
                {
                    if (InfoGame.mainInfo.money >= InfoGame.getMucCuocInfo(table.money).minMoney &&
                       InfoGame.mainInfo.money <= InfoGame.getMucCuocInfo(table.money).maxMoney)
                       listTable.Add(table);

                }

            }
            gameConTroller.dialogManager.getDialogWaiting().OnHide();
            gameConTroller.SetListTable(listTable);
        }
        catch (IOException ex) { Debug.LogException(ex); }
    }

    public void onGetPhoneCSKH(Message message)
    {
    }

    /// <summary>
    /// Type 0 carries an unread-message count. It adds an alert with an empty link and also sets
    /// numMess to that count. Type 1 carries an alert text and link. Other types read nothing more.
    /// </summary>
    public void onGetAlertLink(Message message)
    {
        try
        {
            sbyte type = message.reader().ReadByte();
            if (type == 0)
            {
                int newMessage = message.reader().ReadInt();
                AlertMess alert = new AlertMess();
                alert.link = string.Empty;
                alert.mess = " Bạn có "+ newMessage + " tin nhắn";
                InfoGame.alertInfo.addMess(alert );
                InfoGame.alertInfo.numMess = newMessage;
            }
            else if (type == 1)
            {
                string mess = message.reader().ReadUTF();
                string link = message.reader().ReadUTF();
                AlertMess alert = new AlertMess();
                alert.mess=mess;
                alert.link = link;
                // Newlines in the alert text are replaced with spaces, so "a\nb" becomes "a b".
                if (alert.mess.Contains("\n")){
                    alert.mess = alert.mess.Replace("\n", " ");
                }
                InfoGame.alertInfo.addMess(alert);
            }
        }
        catch (IOException ex) { Debug.LogException(ex); }
    }

    public void onGetBoxGift(Message message)
    {
    }

    /// <summary>
    /// Entries are ranked by their order in the message: first rank 1, second rank 2. Only entries
    /// with positive money are kept in oldPlayer.
    /// </summary>
    public void infoWinPlayer(Message message)
    {
        try
        {
            int count = message.reader().ReadByte();
            List<InfoWinTo> oldPlayer = new List<InfoWinTo>();
            for (int i = 0; i < count; i++)
            {
                InfoWinTo p = new InfoWinTo();
                p.name = message.reader().ReadUTF();
                p.rank = i + 1;
                p.money = message.reader().ReadInt();
                p.type = message.reader().ReadByte();
                p.typeCard = message.reader().ReadByte();
                sbyte countCards = message.reader().ReadByte();
                p.arrCard = new sbyte[countCards];
                for (int j = 0; j < countCards; j++)
                {
                    p.arrCard[j] = message.reader().ReadByte();
                }
                if (p.money > 0)
                {
                    oldPlayer.Add(p);
                    int index = oldPlayer.Count - 1;
                    if (oldPlayer[index].arrCard.Length > 0)
                    {
                        // A kept entry after the first compares its last five cards with the
                        // previous kept entry, value by value modulo 13. If all five match it
                        // takes that entry's rank. Example: kept entries at ranks 2 and 3 whose
                        // last five cards match modulo 13 both end at rank 2.
                        if (index > 0)
                        {
                            // The start index is the current hand length minus 5, and the same
                            // indices are used on the previous entry's cards.
                            int arridex = p.arrCard.Length - 5;
                            bool rank = true;
                            for (int k = arridex; k < p.arrCard.Length; k++)
                            {
                                if (oldPlayer[index].arrCard[k] % 13 != oldPlayer[index - 1].arrCard[k] % 13)
                                {
                                    rank = false;
                                    break;
                                }

                            }
                            if (rank)
                            {
                                oldPlayer[index].rank = oldPlayer[index - 1].rank;
                            }
                        }

                    }

                }
            }
        }
        catch (IOException ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// There is no try, so read errors reach the caller. The turn name, time and player count are
    /// read first. The rest of the layout is chosen by gameConTroller.gameID, so a wrong id
    /// misreads every later field.
    /// </summary>
    public void InfoCardPlayerInTbl(Message message)
    {
        int CASINO_NO = gameConTroller.gameID;
        OnInfoPlayer onInfo = new OnInfoPlayer();
        onInfo.turnName = message.reader().ReadUTF();
        onInfo.time = message.reader().ReadInt();
        sbyte lengthPlayer = message.reader().ReadByte();
        onInfo.playingName = new string[lengthPlayer];
        switch (CASINO_NO)
        {
            // Res.PHOM player record: name, card count byte, int-length win cards, int-length
            // rubbish cards, then a byte count of phom groups with byte cards. The deck count byte
            // follows all players.
            case Res.PHOM:
                onInfo.playerInfo = new PlayerInfoTable[lengthPlayer];
                onInfo.numCards = new int[lengthPlayer];
                for (int i = 0; i < lengthPlayer; i++)
                {
                    PlayerInfoTable playerInfo = onInfo.playerInfo[i] = new PlayerInfoTable();
                    string playingName = playerInfo.name = message.reader().ReadUTF();
                    onInfo.playingName[i] = playingName; ;
                    int numCard = onInfo.numCards[i] = message.reader().ReadByte();
                    playerInfo.numCards = numCard;
                    int lengthWinCard = message.reader().ReadInt();
                    playerInfo.winCards = new int[lengthWinCard];
                    for (int j = 0; j < lengthWinCard; j++)
                    {
                        playerInfo.winCards[j] = message.reader().ReadInt();
                    }
                    int lengthEnableDropCard = message.reader().ReadInt();
                    playerInfo.rubbishCard = new int[lengthEnableDropCard];
                    for (int j = 0; j < lengthEnableDropCard; j++)
                    {
                        playerInfo.rubbishCard[j] = message.reader().ReadInt();
                    }
                    sbyte countGroup = message.reader().ReadByte();
                    playerInfo.phomPlayer = new int[countGroup][];
                    for (sbyte k = 0; k < countGroup; k++)
                    {
                        sbyte lengthCard = message.reader().ReadByte();
                        int[] card = new int[lengthCard];
                        for (sbyte j = 0; j < lengthCard; j++)
                        {
                            card[j] = message.reader().ReadByte();
                        }
                        playerInfo.phomPlayer[k] = card;
                    }

                }
                onInfo.numCardDeck = message.reader().ReadByte();
                break;
            // Games 1 and 6 send a name and card count per player. Only game 6 adds a nick and
            // time byte after the players.
            case 1:
            case 6:
                onInfo.numCards = new int[lengthPlayer];
                for (int i = 0; i < lengthPlayer; i++)
                {
                    onInfo.playingName[i] = message.reader().ReadUTF();
                    onInfo.numCards[i] = message.reader().ReadByte();
                }
                if (CASINO_NO == 6)
                {
                    onInfo.nickbaoxam = message.reader().ReadUTF();
                    onInfo.timebaoxam = message.reader().ReadByte();
                }
                break;
            case Res.XITO:
            case 5:
            case 7:
            case 8:
                onInfo.playerInfo = new PlayerInfoTable[lengthPlayer];
                for (int i = 0; i < lengthPlayer; i++)
                {

                    PlayerInfoTable playerInfo = onInfo.playerInfo[i] = new PlayerInfoTable();
                    string playingName = playerInfo.name = message.reader().ReadUTF();
                    onInfo.playingName[i] = playingName;
                    // Game 7 sends no skip byte, so isSkip is fixed at 1 and playerInfo.isSkip
                    // becomes false. The other games in this case read the byte, and isSkip is
                    // true only when the byte is 0.
                    sbyte isSkip = 0;
                    if (CASINO_NO == 7)
                        isSkip = 1;
                    else
                        isSkip = message.reader().ReadByte();

                    playerInfo.isSkip = isSkip == 0;
                    playerInfo.moneyCuoc = message.reader().ReadInt();
                    // Only game 7 sends a card number per player, and only Res.XITO sends an
                    // int-length list of int cards per player.
                    if (CASINO_NO == 7)
                        playerInfo.cardNumber = message.reader().ReadByte();
                    if (CASINO_NO == Res.XITO)
                    {
                        int lengthCard = message.reader().ReadInt();
                        playerInfo.cards = new int[lengthCard];
                        for (int j = 0; j < lengthCard; j++)
                        {
                            playerInfo.cards[j] = message.reader().ReadInt();
                        }
                    }
                }
                if (CASINO_NO == 7)
                {
                    onInfo.turnType = message.reader().ReadByte();
                    // A game 7 turn type other than 1 or 3 is followed by a change-card time byte.
                    // Types 1 and 3 have no such byte.
                    if (onInfo.turnType != 1 && onInfo.turnType != 3)
                    {
                        onInfo.changeCardTime = message.reader().ReadByte();
                    }
                }
                if (CASINO_NO == 8)
                {
                    int lengthCard = message.reader().ReadInt();
                    onInfo.tableCards = new int[lengthCard];
                    for (int j = 0; j < lengthCard; j++)
                    {
                        onInfo.tableCards[j] = message.reader().ReadByte();
                    }
                }
                // Games 8 and Res.XITO end with pot data: a byte count of pots, each with an int
                // money and a byte-counted list of names.
                if (CASINO_NO == 8 || CASINO_NO == Res.XITO)
                {
                    int lengthPot = message.reader().ReadByte();
                    onInfo.potData = new PotData[lengthPot];
                    for (int i = 0; i < lengthPot; i++)
                    {
                        PotData potData = onInfo.potData[i] = new PotData();
                        potData.money = message.reader().ReadInt();
                        int lengthDataName = message.reader().ReadByte();
                        potData.moneyDataName = new string[lengthDataName];
                        for (int j = 0; j < lengthDataName; j++)
                        {
                            potData.moneyDataName[j] = message.reader().ReadUTF();
                        }
                    }
                }
                break;
            // Game 3 sends one boolean per player after the name. Game 4 sends one int chip value
            // per player.
            case 3:
                onInfo.playerInfo = new PlayerInfoTable[lengthPlayer];
                for (int i = 0; i < lengthPlayer; i++)
                {
                    PlayerInfoTable playerInfo = onInfo.playerInfo[i] = new PlayerInfoTable();
                    string playingName = playerInfo.name = message.reader().ReadUTF();
                    onInfo.playingName[i] = playingName;
                    playerInfo.isDangXep = message.reader().ReadBoolean();
                }
                break;
            case 4:
                onInfo.playerInfo = new PlayerInfoTable[lengthPlayer];
                for (int i = 0; i < lengthPlayer; i++)
                {
                    PlayerInfoTable playerInfo = onInfo.playerInfo[i] = new PlayerInfoTable();
                    string playingName = playerInfo.name = message.reader().ReadUTF();
                    onInfo.playingName[i] = playingName;
                    playerInfo.chip = message.reader().ReadInt();
                }
                break;
            // Game 9 player record: three byte-length card lists, then two byte-counted lists of
            // byte-length card groups.
            case 9:
                {
                    onInfo.playerInfo = new PlayerInfoTable[lengthPlayer];
                    for (int i = 0; i < lengthPlayer; i++)
                    {
                        PlayerInfoTable playerInfo = onInfo.playerInfo[i] = new PlayerInfoTable();
                        string playingName = playerInfo.name = message.reader().ReadUTF();
                        onInfo.playingName[i] = playingName;
                        int cardDropLength = message.reader().ReadByte();
                        playerInfo.cardDrop = new int[cardDropLength];
                        message.reader().Read(playerInfo.cardDrop, 0, cardDropLength);

                        int cardDrop2Length = message.reader().ReadByte();
                        playerInfo.cardDrop2 = new int[cardDrop2Length];
                        message.reader().Read(playerInfo.cardDrop2, 0, cardDrop2Length);

                        int cardChiuLength = message.reader().ReadByte();
                        playerInfo.cardChiu = new int[cardChiuLength];
                        message.reader().Read(playerInfo.cardChiu, 0, cardChiuLength);

                        int cardChanLength = message.reader().ReadByte();
                        playerInfo.cardChanArray = new int[cardChanLength][];
                        for (int j = 0; j < cardChanLength; j++)
                        {
                            int chanLengthArray = message.reader().ReadByte();
                            int[] card = new int[chanLengthArray];
                            message.reader().Read(card, 0, chanLengthArray);
                            playerInfo.cardChanArray[j] = card;
                        }
                        int cardCaLength = message.reader().ReadByte();
                        playerInfo.cardCaArray = new int[cardCaLength][];
                        for (int j = 0; j < cardCaLength; j++)
                        {
                            int cardChaLengthArray = message.reader().ReadByte();
                            int[] card = new int[cardChaLengthArray];
                            message.reader().Read(card, 0, cardChaLengthArray);
                            playerInfo.cardCaArray[j] = card;
                        }
                    }
                    // The deck total and previous card follow all players. A previous card other
                    // than -1 is followed by two nick strings. The extra int is read only at a
                    // two-player table, judged by the current casino's numberPlayer.
                    onInfo.totalCardNoc = message.reader().ReadByte();
                    onInfo.preCard = message.reader().ReadByte();
                    if (onInfo.preCard != -1)
                    {
                        onInfo.name = message.reader().ReadUTF();
                        onInfo.tN = message.reader().ReadUTF();
                    }
                    onInfo.type = message.reader().ReadByte();
                    if (gameConTroller.screenManager.currentCasino.tableInfo.numberPlayer == 2)
                        onInfo.moneyGa = message.reader().ReadInt();
                    break;
                }
        }
        gameConTroller.screenManager.currentCasino.InfoCardPlayerInTbl(onInfo);
    }

    /// <summary>
    /// There is no try. The leading byte is read for every game, then the gameID switch picks the
    /// hand layout. An id without a case leaves the rest of the message unread.
    /// </summary>
    public void onInfoMe(Message message)
    {
        int CASINO_NO = gameConTroller.gameID;
        OnInfoMe onInfo = new OnInfoMe();
        onInfo.haveRegisterLeave = message.reader().ReadByte();
        switch (CASINO_NO)
        {
            // Games 1 and 6 read hand cards and fired cards as byte-length lists, then the turn
            // name, turn time and the nick that fired.
            case 1:
            case 6:
                int cardHandLength = message.reader().ReadByte();
                onInfo.cardHand = new int[cardHandLength];
                message.reader().Read(onInfo.cardHand, 0, cardHandLength);
                int cardFireLength = message.reader().ReadByte();
                onInfo.cardFire = new int[cardFireLength];
                message.reader().Read(onInfo.cardFire, 0, cardFireLength);
                onInfo.turnName = message.reader().ReadUTF();
                onInfo.turnTime = message.reader().ReadInt();
                onInfo.nickFire = message.reader().ReadUTF();
                break;
            // Games Res.XITO, 5, 7 and 8 read hand cards as single bytes. Game 8 also reads table
            // cards. The skip flag, turn, time and three money values follow.
            case Res.XITO:
            case 5:
            case 7:
            case 8:
                int cardHandLength2 = message.reader().ReadByte();
                onInfo.cardHand = new int[cardHandLength2];
                for (int j = 0; j < cardHandLength2; j++)
                {
                    onInfo.cardHand[j] = message.reader().ReadByte();
                }
                if (CASINO_NO == 8)
                {
                    int tableCardLength = message.reader().ReadByte();
                    onInfo.tableCards = new int[tableCardLength];
                    for (int j = 0; j < tableCardLength; j++)
                    {
                        onInfo.tableCards[j] = message.reader().ReadByte();
                    }
                }
                onInfo.isSkip = message.reader().ReadBoolean();
                onInfo.turnName = message.reader().ReadUTF();
                onInfo.turnTime = message.reader().ReadInt();
                onInfo.money = message.reader().ReadInt();
                onInfo.moneyCuoc = message.reader().ReadInt();
                onInfo.moneyInPot = message.reader().ReadInt();
                break;
            // Game 4: a bet flag of 1 is followed by a time byte and chip int. Any other value is
            // followed by a time byte and the hand cards.
            case 4:
                onInfo.isBet = message.reader().ReadByte();
                if (onInfo.isBet == 1)
                {
                    onInfo.turnTime = message.reader().ReadByte();
                    onInfo.chip = message.reader().ReadInt();
                }
                else
                {
                    onInfo.turnTime = message.reader().ReadByte();
                    int cardLength = message.reader().ReadByte();
                    onInfo.cardHand = new int[cardLength];
                    for (int j = 0; j < cardLength; j++)
                    {
                        onInfo.cardHand[j] = message.reader().ReadByte();
                    }
                }
                break;
            case 3:
                onInfo.isDangXep = message.reader().ReadBoolean();
                int cardLength3 = message.reader().ReadByte();
                onInfo.cardHand = new int[cardLength3];
                message.reader().Read(onInfo.cardHand, 0, cardLength3);
                break;
            // Res.PHOM reads hand, rubbish and win cards, byte-length phom groups, then the turn,
            // time and four state fields.
            case Res.PHOM:
                int CardLength = message.reader().ReadByte();
                onInfo.cardHand = new int[CardLength];
                message.reader().Read(onInfo.cardHand, 0, CardLength);
                int cardFireLength4 = message.reader().ReadByte();
                onInfo.rubbishCard = new int[cardFireLength4];
                message.reader().Read(onInfo.rubbishCard, 0, cardFireLength4);
                int lengthGroup = message.reader().ReadByte();
                onInfo.winCards = new int[lengthGroup];
                message.reader().Read(onInfo.winCards, 0, lengthGroup);
                int lengthCardPhom = message.reader().ReadByte();
                onInfo.phomPlayer = new int[lengthCardPhom][];
                for (sbyte t = 0; t < lengthCardPhom; t++)
                {
                    int lengthCard = message.reader().ReadByte();
                    int[] card = new int[lengthCard];
                    message.reader().Read(card, 0, lengthCard);
                    onInfo.phomPlayer[t] = card;
                }
                onInfo.turnName = message.reader().ReadUTF();
                onInfo.turnTime = message.reader().ReadInt();
                onInfo.hasGetCard = message.reader().ReadBoolean();
                onInfo.isDrop = message.reader().ReadBoolean();
                onInfo.isGui = message.reader().ReadBoolean();
                onInfo.numCardDaGui = message.reader().ReadByte();
                break;
            // Game 9 has the same card-list layout as its per-player record in
            // InfoCardPlayerInTbl, followed by the turn name and an int time.
            case 9:
                int cardLength2 = message.reader().ReadByte();
                onInfo.cardHand = new int[cardLength2];
                message.reader().Read(onInfo.cardHand, 0, cardLength2);
                int cardDropLength = message.reader().ReadByte();
                onInfo.cardDrop = new int[cardDropLength];
                message.reader().Read(onInfo.cardDrop, 0, cardDropLength);
                int cardDrop2Length = message.reader().ReadByte();
                onInfo.cardDrop2 = new int[cardDrop2Length];
                message.reader().Read(onInfo.cardDrop2, 0, cardDrop2Length);
                int cardChiuLength = message.reader().ReadByte();
                onInfo.cardChiu = new int[cardChiuLength];
                message.reader().Read(onInfo.cardChiu, 0, cardChiuLength);
                int cardChanLength = message.reader().ReadByte();
                onInfo.cardChanArray = new int[cardChanLength][];
                for (int j = 0; j < cardChanLength; j++)
                {
                    int chanLengthArray = message.reader().ReadByte();
                    int[] card = new int[chanLengthArray];
                    message.reader().Read(card, 0, chanLengthArray);
                    onInfo.cardChanArray[j] = card;
                }
                int cardCaLength = message.reader().ReadByte();
                onInfo.cardCaArray = new int[cardCaLength][];
                for (int j = 0; j < cardCaLength; j++)
                {
                    int chanLengthArray = message.reader().ReadByte();
                    int[] card = new int[chanLengthArray];
                    message.reader().Read(card, 0, chanLengthArray);
                    onInfo.cardCaArray[j] = card;
                }
                onInfo.turnName = message.reader().ReadUTF();
                onInfo.time = message.reader().ReadInt();
                break;
        }
        gameConTroller.screenManager.currentCasino.OnInfoMe(onInfo);
    }

    /// <summary>
    /// The waiting dialog is hidden and the gift list cleared before parsing. A read failure
    /// therefore leaves a partial or empty list and skips opening the exchange dialog.
    /// </summary>
    public void InfoGift(Message message)
    {
        try
        {
            gameConTroller.dialogManager.getDialogWaiting().OnHide();
            InfoGame.listGift.Clear();
            int size = message.reader().ReadInt();
            for (int i = 0; i < size; i++)
            {
                GiftInfo gi = new GiftInfo();
                gi.id = message.reader().ReadInt();
                gi.type = message.reader().ReadInt();
                gi.name = message.reader().ReadUTF();
                gi.cost = message.reader().ReadInt();
                gi.telco = message.reader().ReadUTF();
                gi.price = message.reader().ReadInt();
                gi.reqMoney = message.reader().ReadInt();
                gi.links = message.reader().ReadUTF();
                InfoGame.listGift.Add(gi);
            }
            gameConTroller.dialogManager.getDialogDoiThuong().OnShow();
        }
        catch (System.Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    public void onGetMoney()
    {
        (gameConTroller.screenManager.currentCasino as HasBuyInCasino).onGetMoney();
    }

    /// <summary>
    /// The byte value goes straight to the casino's auto-start timer.
    /// </summary>
    public void onTimeAuToStart(Message message)
    {
        try { gameConTroller.screenManager.currentCasino.onTimeAuToStart(message.reader().ReadByte()); } catch (Exception ex) { Debug.LogException(ex); }
    }

    public void startFlip(Message message)
    {
        try
        {
            (gameConTroller.screenManager.currentCasino as XiToController).startFlip(message.reader().ReadByte());
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    public void onCardFlip(Message message)
    {
        try
        {
            (gameConTroller.screenManager.currentCasino as XiToController).onCardFlip(message.reader().ReadByte());
        }
        catch (IOException ex) { Debug.LogException(ex); }
    }

    public void onUpdateVersionNew(string link)
    {
    }

    public void onIntroduceFriend(string mess, string link)
    {
    }

    /// <summary>
    /// A chi of 4 or 5 carries only name and money per player. Any other chi also carries the card
    /// type, a byte count and the cards of that chi. The array is sized from count either way.
    /// </summary>
    public void onRankMauBinh(Message message)
    {
        MauBinhRankInfo rankInfo = new MauBinhRankInfo();
        rankInfo.chi = message.reader().ReadByte();
        int count = message.reader().ReadByte();
        rankInfo.playerInfo = new MauBinhRankInfo.PlayerInfoMauBinh[count];
        if (rankInfo.chi != 4 && rankInfo.chi != 5)
        {
            for (int i = 0; i < count; i++)
            {
                MauBinhRankInfo.PlayerInfoMauBinh player = rankInfo.playerInfo[i] = new MauBinhRankInfo.PlayerInfoMauBinh();
                player.name = message.reader().ReadUTF();
                player.typeCard = message.reader().ReadByte();
                player.moneyEarn = message.reader().ReadInt();
                int cardLength = message.reader().ReadByte();
                player.cardChi = new int[cardLength];
                message.reader().Read(player.cardChi, 0, cardLength);
            }
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                MauBinhRankInfo.PlayerInfoMauBinh player = rankInfo.playerInfo[i] = new MauBinhRankInfo.PlayerInfoMauBinh();
                player.name = message.reader().ReadUTF();
                player.moneyEarn = message.reader().ReadInt();
            }
        }
        (gameConTroller.screenManager.currentCasino as MauBinhController).onRankMauBinh(rankInfo);
    }

    public void onFinalMauBinh(string name)
    {
        (gameConTroller.screenManager.currentCasino as MauBinhController).onFinalMauBinh(name);
    }

    public void onWinMauBinh(string name, sbyte typeCard)
    {
        (gameConTroller.screenManager.currentCasino as MauBinhController).onWinMauBinh(name, typeCard);
    }

    /// <summary>
    /// An odd value of -1 is followed by a multiplier byte. Otherwise multipyCount stays 0.
    /// </summary>
    public void onBeginRiseBacay(Message message)
    {
        int odd = message.reader().ReadByte();
        int multipyCount = 0;
        if (odd == -1)
            multipyCount = message.reader().ReadByte();
        (gameConTroller.screenManager.currentCasino as BaCayController).onBeginRiseBacay(odd, multipyCount);
    }

    public void onFlip3Cay(Message message)
    {

    }

    /// <summary>
    /// Type 1 carries an info string and bet money. Any other type carries only the chonnhacai
    /// string. Unread values reach the casino as an empty string or 0.
    /// </summary>
    public void onCuoc3Cay(Message message)
    {
        int type = message.reader().ReadByte();
        string info = string.Empty;
        string chonnhacai = string.Empty;
        int moneyCuoc = 0;
        if (type == 1)
        {
            info = message.reader().ReadUTF();
            moneyCuoc = message.reader().ReadInt();
        }
        else
        {
            chonnhacai = message.reader().ReadUTF();
        }
        (gameConTroller.screenManager.currentCasino as BaCayController).onCuoc3Cay(type, info, moneyCuoc, chonnhacai);
    }

    /// <summary>
    /// Type 0 passes a byte to onHoiBaoXam, and type 1 passes a nick to onNickBaoXam. Other types
    /// read nothing more. Both branches require the current casino to be a SamController.
    /// </summary>
    public void onBaoXam(Message message)
    {
        try
        {
            sbyte type = message.reader().ReadByte();
            if (type == 0)
            {
                (gameConTroller.screenManager.currentCasino as SamController).onHoiBaoXam(message.reader().ReadByte());
            }
            else if (type == 1)
            {
                string nick = message.reader().ReadUTF();
                (gameConTroller.screenManager.currentCasino as SamController).onNickBaoXam(nick);
            }
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }


    public void onFinishTurn()
    {
    }

    /// <summary>
    /// Events replace InfoGame.listEvent, which onProfile checks to decide whether to open the
    /// event dialog. Quests are read next and passed to the quest dialog as a fresh list.
    /// </summary>
    public void onNewEvent(Message message)
    {
        try
        {
            sbyte countEvent = message.reader().ReadByte();
            InfoGame.listEvent.Clear();
            for (int i = 0; i < countEvent; i++)
            {
                MyEvent me = new MyEvent();
                me.title = message.reader().ReadUTF();
                me.content = message.reader().ReadUTF();
                me.link = message.reader().ReadUTF();
                me.dateOpen = message.reader().ReadUTF();
                me.dateEnd = message.reader().ReadUTF();
                InfoGame.listEvent.Add(me);
            }

            sbyte countQuest = message.reader().ReadByte();
            List<MyQuest> listQuest = new List<MyQuest>();
            for (int i = 0; i < countQuest; i++)
            {
                MyQuest me = new MyQuest();
                me.id = message.reader().ReadByte();
                me.type = message.reader().ReadByte();
                me.name = message.reader().ReadUTF();
                me.des = message.reader().ReadUTF();
                me.money = message.reader().ReadInt();
                me.process = message.reader().ReadInt();
                me.require = message.reader().ReadInt();
                me.status = message.reader().ReadByte();
                listQuest.Add(me);
            }
            gameConTroller.dialogManager.getDialogQuest().initQuest(listQuest);
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    public void onXetDiem(Message message)
    {
    }

    public void onThangNgay(Message message)
    {

    }

    /// <summary>
    /// An int count of cards is read, and the card array goes to the MauBinhController.
    /// </summary>
    public void onCardAllMauBinh(Message message)
    {
        try
        {
            int count = message.reader().ReadInt();
            int[] card = new int[count];
            message.reader().Read(card, 0, count);
            (gameConTroller.screenManager.currentCasino as MauBinhController).onCardAllMauBinh(card);
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    public void onEatCardFail(string mess)
    {
        (gameConTroller.screenManager.currentCasino as PhomController).onEatCardFail(mess);
    }

    /// <summary>
    /// The fields are read as a length byte, nick and int card, and passed unchanged to the
    /// ChanController.
    /// </summary>
    public void onBocCaiChan(Message message)
    {
        try
        {
            sbyte length = message.reader().ReadByte();
            string nick = message.reader().ReadUTF();
            int card = message.reader().ReadInt();
            (gameConTroller.screenManager.currentCasino as ChanController).onBocCaiChan(length, nick, card);
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// Status 0 reads only money. Status 1 reads a name and money. Status 2 also reads a trailing
    /// string and goes to onBaoUChanUde. Other statuses read nothing and pass an empty name and 0
    /// money.
    /// </summary>
    public void onBaoUChan(Message message)
    {
        try
        {
            sbyte status = message.reader().ReadByte();
            int money = 0;
            string name = string.Empty;
            switch (status)
            {
                case 0:
                    money = message.reader().ReadInt();
                    (gameConTroller.screenManager.currentCasino as ChanController).onBaoUChan(status, name, money);
                    break;
                case 1:
                    name = message.reader().ReadUTF();
                    money = message.reader().ReadInt();
                    (gameConTroller.screenManager.currentCasino as ChanController).onBaoUChan(status, name, money);
                    break;
                case 2:
                    name = message.reader().ReadUTF();
                    money = message.reader().ReadInt();
                    (gameConTroller.screenManager.currentCasino as ChanController).onBaoUChanUde(name, money, message.reader().ReadUTF());
                    break;
                default:
                    (gameConTroller.screenManager.currentCasino as ChanController).onBaoUChan(status, name, money);
                    break;
            }
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }


    public void onAllCardFinishChan(Message message)
    {
        try
        {
            int lcard = message.reader().ReadInt();
            sbyte[] sbytes = new sbyte[lcard];
            message.reader().Read(sbytes, 0, lcard);
            int[] card1 = new int[sbytes.Length];
            for (int i = 0; i < sbytes.Length; i++)
            {
                card1[i] = sbytes[i];
            }
            int length = message.reader().ReadInt();
            sbyte[] sbyte1 = new sbyte[length];
            message.reader().Read(sbyte1, 0, length);
            int[] card2 = new int[sbyte1.Length];
            for (int i = 0; i < sbyte1.Length; i++)
            {
                card2[i] = sbyte1[i];
            }
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// The money arrives as a string, not an int, and is passed on as text.
    /// </summary>
    public void onLoiChan(Message message)
    {
        try
        {
            sbyte type = message.reader().ReadByte();

            string nickName = message.reader().ReadUTF();
            string money = message.reader().ReadUTF();
            (gameConTroller.screenManager.currentCasino as ChanController).onLoiChan(type, nickName, money);
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// A type of -1 has no names after the money, and the controller receives null instead of an
    /// array.
    /// </summary>
    public void onGaChan(Message message)
    {
        try
        {
            int type = message.reader().ReadByte();
            int money = message.reader().ReadInt();
            string[] strings = null;
            if (type != -1)
            {
                strings = new string[message.reader().ReadByte()];
                for (int i = 0; i < strings.Length; i++)
                {
                    strings[i] = message.reader().ReadUTF();
                }
            }
            (gameConTroller.screenManager.currentCasino as ChanController).onGaChan(type, money, strings);
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    public void onRankMauBinhNhanh(Message message)
    {
    }

    public void onInfoSMSAppStore(Message message)
    {
    }

    public void onCheckUsername(Message message)
    {
        try
        {
            sbyte status = message.reader().ReadByte();
            CONST.DeoLog(status + string.Empty);
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    public void onListReward(Message message)
    {
        try
        {
            List<RewardItem> listItem = new List<RewardItem>();
            sbyte count = message.reader().ReadByte();
            for (int i = 0; i < count; i++)
            {
                RewardItem item = new RewardItem();
                item.name = message.reader().ReadUTF();
                item.full_name = message.reader().ReadUTF();
                item.giftname = message.reader().ReadUTF();
                item.price = message.reader().ReadInt();
                item.time = message.reader().ReadUTF();
                listItem.Add(item);
            }
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    public void onListTrans(Message message)
    {
        try
        {
            List<TransactionItem> listTran = new List<TransactionItem>();
            int count = message.reader().ReadInt();
            for (int i = 0; i < count; i++)
            {
                TransactionItem item = new TransactionItem();
                item.trans_id = message.reader().ReadUTF();
                item.giftname = message.reader().ReadUTF();
                item.status = message.reader().ReadInt();
                item.request_time = message.reader().ReadUTF();
                listTran.Add(item);
            }
            gameConTroller.dialogManager.getDialogWaiting().OnHide() ;
            gameConTroller.dialogManager.getDialogDoiThuong().initListTrans(listTran);
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// Every code re-requests the transaction list. Only code 99 also shows the refunded money in a
    /// confirm dialog.
    /// </summary>
    public void onRejectTrans(Message message)
    {
        try
        {
            sbyte code = message.reader().ReadByte();
            int money = message.reader().ReadInt();
            if (code == 99)
            {
                SendData.onGetListTrans();
                gameConTroller.dialogManager.getDialogConfirm().OnShow("Hủy giao dịch thành công, bạn nhận lại " + FormatUtil.formatMoneyDetail(money));

            }
            else
            {
                SendData.onGetListTrans();
            }
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// A type of 0 shows the text in a confirm dialog. Otherwise the code picks what was updated: 0
    /// stores the text as the phone number, 2 parses it as the gender value, and any other code
    /// stores it as the display name.
    /// </summary>
    public void onResponseUpdate(Message message)
    {
        gameConTroller.dialogManager.getDialogWaiting().OnHide();
        try
        {
            sbyte code = message.reader().ReadByte();
            sbyte type = message.reader().ReadByte();
            string mess = message.reader().ReadUTF();
            if (type == 0)
            {
                gameConTroller.dialogManager.getDialogConfirm().OnShow(mess);
            }
            else
            {
                gameConTroller.dialogManager.getDialogThongTin().OnHide();
                if (code == 0)
                {
                    InfoGame.mainInfo.phoneNumber = mess;
                    gameConTroller.dialogManager.getToast().OnShow("Cập nhật số điện thoại thành công");
                }
                else if (code == 2)
                {
                    gameConTroller.dialogManager.getToast().OnShow("Cập nhật avatar thành công");
                    // sbyte.Parse throws on text that is not a number in sbyte range. The catch
                    // below then logs it, after the success toast has already shown.
                    InfoGame.mainInfo.gender = sbyte.Parse(mess);
                }
                else
                {
                    InfoGame.mainInfo.namePlayer = mess;
                    InfoGame.mainInfo.editedName = true;
                    gameConTroller.dialogManager.getToast().OnShow("Cập nhật tên hiển thị thành công");
                    gameConTroller.dialogManager.getDialogTextField().OnHide();
                }
            }
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// The chat lists are cleared and rebuilt. Each type byte maps to its list of strings through
    /// the indexer, so if a type repeats in the message, its later list is the one kept.
    /// </summary>
    public void onListChat(Message message)
    {
        try
        {
            InfoGame.ListChat.Clear();
            sbyte typeCount = message.reader().ReadByte();
            for (int i = 0; i < typeCount; i++)
            {
                int type = message.reader().ReadByte();
                List<string> chatArr = new List<string>();
                sbyte chatCount = message.reader().ReadByte();
                for (int j = 0; j < chatCount; j++)
                {
                    chatArr.Add(message.reader().ReadUTF());
                }
                InfoGame.ListChat[type] = chatArr;
            }

        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    public void onDropPhomFailed(string reason)
    {
        (gameConTroller.screenManager.currentCasino as PhomController).dropPhomFailed(reason);
    }

    /// <summary>
    /// The byte is passed to changeBackButton before the toast, so the back button reflects the
    /// server's answer when the text appears.
    /// </summary>
    public void onResponseExit(Message message)
    {
        try
        {
            sbyte sytle = message.reader().ReadByte();
            string mess = message.reader().ReadUTF();
            gameConTroller.screenManager.currentCasino.changeBackButton(sytle);
            gameConTroller.dialogManager.getDialogWaiting().OnHide();
            gameConTroller.dialogManager.getToast().OnShow(mess);
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }


    /// <summary>
    /// The raw time goes to the TaiXiu dialog, and the mini game gets it divided by 1000. Example:
    /// 30000 gives onWait(30).
    /// </summary>
    public void onStartMiniGame(Message message)
    {
        try
        {
            int time = message.reader().ReadInt();
            gameConTroller.dialogManager.getTaiXiu().startMiniGame(time);
            gameConTroller.miniGame.onWait(time / 1000);

        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// Type 1 carries three faces, two totals and two player counts for the TaiXiu dialog. Type -1
    /// carries a wait byte passed to onWait unchanged. Other types read nothing more.
    /// </summary>
    public void onMiniGameFinish(Message message)
    {
        try
        {
            sbyte type = message.reader().ReadByte();
            if (type == 1)
            {
                sbyte face1 = message.reader().ReadByte();
                sbyte face2 = message.reader().ReadByte();
                sbyte face3 = message.reader().ReadByte();
                int tongTai = message.reader().ReadInt();
                int tongXiu = message.reader().ReadInt();
                int playersTai = message.reader().ReadInt();
                int playersXiu = message.reader().ReadInt();
                gameConTroller.dialogManager.getTaiXiu().onFinishGame(face1, face2, face3, tongTai, tongXiu, playersTai, playersXiu);
            }
            else if (type == -1)
            {
                int timeWait = message.reader().ReadByte();
                gameConTroller.miniGame.onWait(timeWait);
            }

        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    public void onInfoMiniGame(Message message)
    {

        try
        {

            TaiXiuInfo taiXiuInfo = new TaiXiuInfo();
            taiXiuInfo.myMoneyTai = message.reader().ReadInt();
            taiXiuInfo.mymoneyXiu = message.reader().ReadInt();
            taiXiuInfo.moneyTai = message.reader().ReadInt();
            taiXiuInfo.moneyXiu = message.reader().ReadInt();
            taiXiuInfo.playerTai = message.reader().ReadInt();
            taiXiuInfo.playerXiu = message.reader().ReadInt();
            // C# evaluates arguments left to right, so the three bytes fill the ResultTaiXiu
            // parameters in message order.
            taiXiuInfo.resultTaiXiu = new ResultTaiXiu(message.reader().ReadByte(), message.reader().ReadByte(), message.reader().ReadByte());
            taiXiuInfo.timeRaise = message.reader().ReadInt();
            taiXiuInfo.timeWait = message.reader().ReadInt();
            sbyte countHistorty = message.reader().ReadByte();
            taiXiuInfo.history = new sbyte[countHistorty];
            message.reader().Read(taiXiuInfo.history, 0, countHistorty);
            taiXiuInfo.id = message.reader().ReadInt();
            gameConTroller.dialogManager.getTaiXiu().onInfo(taiXiuInfo);

        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// Type -1 carries an error text shown as a toast. Type 1 carries a bet side, an amount and the
    /// player's money. Other types are ignored.
    /// </summary>
    public void onMiniGameRise(Message message)
    {
        try
        {
            sbyte type = message.reader().ReadByte();
            if (type == -1)
            {
                string mess = message.reader().ReadUTF();
                gameConTroller.dialogManager.getToast().OnShow(mess);
            }
            else if (type == 1)
            {
                sbyte style = message.reader().ReadByte();
                int money = message.reader().ReadInt();
                int moneyPlayer = message.reader().ReadInt();
                gameConTroller.dialogManager.getTaiXiu().OnRaise(style, money, moneyPlayer);

            }

        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    public void onAlertGameMini(Message message)
    {
        try
        {
            sbyte type = message.reader().ReadByte();
            if (type == 1)
            {
                string text = message.reader().ReadUTF();
                int money = message.reader().ReadInt();
                int id = message.reader().ReadInt();
                CONST.DeoLog(text + money + id);
            }
            else
            {
                string text = message.reader().ReadUTF();
                int money = message.reader().ReadInt();
                int id = message.reader().ReadInt();
                CONST.DeoLog(text + money + id);
            }


        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    public void onTopTX(Message message)
    {
        try
        {
            gameConTroller.dialogManager.getDialogWaiting().OnHide();
            List<TopPlayerTXInfo> listTop = new List<TopPlayerTXInfo>();
            sbyte size = message.reader().ReadByte();
            for (int i = 0; i < size; i++)
            {

                // The name is read before the money because arguments are evaluated left to right.
                // The rank is the 1-based position in the message.
                listTop.Add(new TopPlayerTXInfo(i + 1, message.reader().ReadUTF(), message.reader().ReadInt()));
            }
            gameConTroller.dialogManager.getDialogBXH().OnShowTaiXiu(listTop);

        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// Results -2 and -1 both carry only a text shown as a toast. Any other value is followed by
    /// the bet type, a long match id, a byte-counted card list, the card type, two money values and
    /// an info text.
    /// </summary>
    public void onStartMiniPoker(Message message)
    {
        try
        {
            sbyte res = message.reader().ReadByte();
            if (res == -2)
            {
                string mess = message.reader().ReadUTF();
                gameConTroller.dialogManager.getToast().OnShow(mess);
            }
            else if (res == -1)
            {
                string mess = message.reader().ReadUTF();
                gameConTroller.dialogManager.getToast().OnShow(mess);
            }
            else
            {
                sbyte typeBet = message.reader().ReadByte();
                long idMatch = message.reader().ReadLong();
                sbyte cardCount = message.reader().ReadByte();
                sbyte[] cards = new sbyte[cardCount];
                message.reader().Read(cards, 0, cardCount);
                sbyte cardType = message.reader().ReadByte();
                int moneyWin = message.reader().ReadInt();
                int moneyPlayer = message.reader().ReadInt();
                string info = message.reader().ReadUTF();

                gameConTroller.dialogManager.getMiniPoker().startSpine(cards, cardType, moneyWin, moneyPlayer, info, typeBet, idMatch);

            }

        }
        catch (System.Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    public void onInfoMiniPoker(Message message)
    {
        try
        {
            sbyte size = message.reader().ReadByte();
            int[] stake_rate = new int[size];
            for (int i = 0; i < size; i++)
            {
                stake_rate[i] = message.reader().ReadInt();
            }
            gameConTroller.dialogManager.getMiniPoker().onInfo(stake_rate);
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    public void onTopMiniPoker(Message message)
    {
        try
        {
            gameConTroller.dialogManager.getDialogWaiting().OnHide();
            List<TopPlayerMiniPokerInfo> listTop = new List<TopPlayerMiniPokerInfo>();
            sbyte size = message.reader().ReadByte();
            for (int i = 0; i < size; i++)
            {
                TopPlayerMiniPokerInfo playerInfo = new TopPlayerMiniPokerInfo();
                playerInfo.name = message.reader().ReadUTF();
                playerInfo.bet = message.reader().ReadInt();
                playerInfo.win = message.reader().ReadInt();
                playerInfo.time = message.reader().ReadUTF();
                sbyte sizeCard = message.reader().ReadByte();
                int[] card = new int[sizeCard];
                message.reader().Read(card, 0, sizeCard);
                playerInfo.card = card;
                listTop.Add(playerInfo);
            }

            gameConTroller.dialogManager.getDialogBXH().onShowMiniPoker(listTop);

        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// A result of -1 shows the server's text and clears isSpin, so the wheel can be spun again.
    /// Otherwise the wheel spins to the given slot.
    /// </summary>
    public void onStartVQMM(Message message)
    {
        try
        {
            sbyte res = message.reader().ReadByte();
            if (res == -1)
            {
                gameConTroller.dialogManager.getToast().OnShow(message.reader().ReadUTF());
                gameConTroller.dialogManager.getQuaySo().isSpin = false;
            }
            else
            {
                sbyte index = message.reader().ReadByte();
                string info = message.reader().ReadUTF();
                sbyte typeAward = message.reader().ReadByte();
                int numQuaySo = 0;
                // Only award types 1 and 2 are followed by an int count. For other types numQuaySo
                // stays 0.
                if (typeAward == 1)
                {
                    numQuaySo = message.reader().ReadInt();
                }
                else if (typeAward == 2)
                {
                    numQuaySo = message.reader().ReadInt();
                }
                // The slot byte is reduced by one before spinning, e.g. 3 becomes 2.
                gameConTroller.dialogManager.getQuaySo().spine((sbyte)(index - 1), typeAward, numQuaySo, info);
            }

        }
        catch (System.Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    public void getInfoVQMM(Message message)
    {
        try
        {
            string info = message.reader().ReadUTF();
            CONST.DeoLog(info);
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// Same layout as onInfoSMS with syntaxVT added after syntax. The results go to the separate
    /// 9029 list.
    /// </summary>
    public void onSyntax9029(Message message)
    {
        try
        {
            int count = message.reader().ReadByte();
            InfoGame.sms9029Info.Clear();
            for (int i = 0; i < count; i++)
            {
                SMSInfo sms = new SMSInfo();
                sms.moneyCharge = message.reader().ReadInt();
                sms.moneyGet = message.reader().ReadInt();
                sms.syntax = message.reader().ReadUTF();
                sms.syntaxVT = message.reader().ReadUTF();
                sms.port = message.reader().ReadShort() + string.Empty;
               
                InfoGame.sms9029Info.Add(sms);
            }
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// The LOGIN stage opens after the try block, so it opens even when parsing throws. The only
    /// exception is the forced-update branch, which returns before reaching it.
    /// </summary>
    public void onInfoGame(Message message)
    {
        try
        {
            Res.Unit = message.reader().ReadUTF();
            bool forceUpdate = message.reader().ReadBoolean();
            bool softUpdate = message.reader().ReadBoolean();
            InfoGame.linkGame = message.reader().ReadUTF();
            // Only when both update flags are true does the client show the update prompt and
            // stop. The remaining fields stay unread, and the login stage is not opened.
            if (forceUpdate && softUpdate)
            {
                gameConTroller.dialogManager.getDialogConfirm().OnShow("Bạn phải cập nhập lên phiên bản để tiếp tục chơi game?",
                   () =>
                   {
                       Application.OpenURL(InfoGame.linkGame);
                   });
                return;
            }
            InfoGame.linkForum = message.reader().ReadUTF();
            gameConTroller.linkShare = message.reader().ReadUTF();

            string updateMessage = message.reader().ReadUTF();
            bool isCharging9029 = message.reader().ReadBoolean();
            InfoGame.isGetPass9029 = isCharging9029;
            //cau hinh nap vi
            InfoGame.chargingConfig.isSMS = message.reader().ReadBoolean();
            InfoGame.chargingConfig.isSMS9029 = message.reader().ReadBoolean();
            InfoGame.chargingConfig.isIAP = message.reader().ReadBoolean();
            // The get-pass SMS layout follows the 9029 flag, as in onGetPass. With the flag,
            // syntaxVT is read between syntax and the fee.
            if(isCharging9029){
                InfoGame.getPassSMS.syntax = message.reader().ReadUTF();
                InfoGame.getPassSMS.syntaxVT = message.reader().ReadUTF();
                InfoGame.getPassSMS.moneyCharge = message.reader().ReadInt();
                InfoGame.getPassSMS.port = message.reader().ReadUTF();
            }else {
                InfoGame.getPassSMS.syntax = message.reader().ReadUTF();
                InfoGame.getPassSMS.moneyCharge = message.reader().ReadInt();
                InfoGame.getPassSMS.port = message.reader().ReadUTF();
            }
            InfoGame.storeConfig.status = message.reader().ReadByte();
            InfoGame.storeConfig.version = message.reader().ReadInt();
            InfoGame.TXT_PhoneNumber = message.reader().ReadUTF();
            // Bet levels are replaced. These are the ranges getMucCuocInfo consults when
            // onListTable and onUpdateRoom filter tables.
            InfoGame.mucCuoc.Clear();
            sbyte sizeMucCuoc = message.reader().ReadByte();
            for (int i = 0; i < sizeMucCuoc; i++)
            {
                MucCuocInfo mc = new MucCuocInfo();
                mc.money = message.reader().ReadInt();
                mc.minMoney = message.reader().ReadInt();
                mc.maxMoney = message.reader().ReadInt();
                InfoGame.mucCuoc.Add(mc);
            }
            InfoGame.listGame.Clear();
            sbyte sizeActive = message.reader().ReadByte();
            for (int i = 0; i < sizeActive; i++)
            {
                GameInfo gInfo = new GameInfo();
                gInfo.id = message.reader().ReadByte();
                gInfo.status = message.reader().ReadByte();
                gInfo.timeOpen = message.reader().ReadUTF();
                gInfo.timeClose = message.reader().ReadUTF();
                gInfo.index = message.reader().ReadByte();
                gInfo.indexWeb = message.reader().ReadByte();
                InfoGame.listGame.Add(gInfo);
            }
            InfoGame.tygias.Clear();
            sbyte sizeTyGia = message.reader().ReadByte();
            for (int i = 0; i < sizeTyGia; i++)
            {
                // The two ints fill the TyGia parameters in message order, since arguments are
                // evaluated left to right.
                TyGia ty = new TyGia(message.reader().ReadInt(), message.reader().ReadInt());
                InfoGame.tygias.Add(ty);
            }
            InfoGame.inChargingEvent = message.reader().ReadBoolean();
            sbyte sizeProduct = message.reader().ReadByte();
            InfoGame.listProduct.Clear();
            for (int i = 0; i < sizeProduct; i++)
            {
                Product p = new Product();
                p.key = message.reader().ReadUTF();
                p.moneyGet = message.reader().ReadInt();
                p.moneyCharge = message.reader().ReadUTF();
                InfoGame.listProduct.Add(p);
            }
            // The three flags map differently. The full-table flag is false only for 0. The
            // small-table and activation flags are false only for -1. Any other byte turns each
            // one on.
            sbyte banFull = message.reader().ReadByte();
            if (banFull == 0)
            {
                InfoGame.isAnBanFull = false;
            }
            else {
                InfoGame.isAnBanFull = true;
            }
            sbyte banNho = message.reader().ReadByte();
            if (banNho == -1)
            {
                InfoGame.isHienBanNho = false;
            }
            else {
                InfoGame.isHienBanNho = true;
            }
            sbyte anActive = message.reader().ReadByte();
            if (anActive == -1)
            {
                InfoGame.isHienActive = false;
            }
            else {
                InfoGame.isHienActive = true;
            }
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
        GameController.Instance().OpenStage(ScreenManager.StateGame.LOGIN);
    }

    public void OnInTimeChangeCard(Message message)
    {
        try
        {
            (gameConTroller.screenManager.currentCasino as Joker17Controller).onTimeChangeCard(message.reader().ReadByte());
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// -1 carries an error toast. 1 and 2 carry a byte count and card bytes. 0 carries only a count
    /// and passes null cards. Other values are ignored.
    /// </summary>
    public void onChangeCards(Message message)
    {
        try
        {
            sbyte read = message.reader().ReadByte();
            if (read == -1)
            {
                string mess = message.reader().ReadUTF();
                gameConTroller.dialogManager.getToast().OnShow(mess);

            }
            else if (read == 1)
            {
                sbyte size = message.reader().ReadByte();
                sbyte[] arrCard = new sbyte[size];
                message.reader().Read(arrCard, 0, size);
                (gameConTroller.screenManager.currentCasino as Joker17Controller).onChangeCard(read, size, arrCard);
            }
            else if (read == 0)
            {
                sbyte size = message.reader().ReadByte();
                (gameConTroller.screenManager.currentCasino as Joker17Controller).onChangeCard(read, size, null);
            }
            else if (read == 2)
            {
                sbyte size = message.reader().ReadByte();
                sbyte[] arrCard = new sbyte[size];
                message.reader().Read(arrCard, 0, size);
                (gameConTroller.screenManager.currentCasino as Joker17Controller).onChangeCard(read, size, arrCard);
            }
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// The byte replaces the stored spin count shown with the profile.
    /// </summary>
    public void onUpdateNumQS(Message message)
    {
        try
        {
            int numQS = message.reader().ReadByte();
            CONST.DeoLog(numQS + string.Empty);
            InfoGame.mainInfo.soLuotQuay = numQS;
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// Sets typeActive to 9, so onProfile and onUserExitTable no longer prompt for activation. The
    /// store config is then marked done and re-applied on the current stage.
    /// </summary>
    public void onUpdateOK(Message message)
    {
        InfoGame.typeActive = 9;
        InfoGame.storeConfig._done = true;
        gameConTroller.screenManager.currentStage.initStoreConfig();
    }

    public void onPassFail(string info)
    {
    }

    /// <summary>
    /// Same error layout as onStartMiniPoker. On success the reels come as a byte count of
    /// byte-length rows, then an optional byte-length id list that is left empty when the length is
    /// 0 or less.
    /// </summary>
    public void onStartSlot(Message message)
    {
        try
        {
            sbyte res = message.reader().ReadByte();
            if (res == -2)
            {
                string mess = message.reader().ReadUTF();
                gameConTroller.dialogManager.getToast().OnShow(mess);
            }
            else if (res == -1)
            {
                string mess = message.reader().ReadUTF();
                gameConTroller.dialogManager.getToast().OnShow(mess);
            }
            else
            {
                sbyte typeBet = message.reader().ReadByte();
                long idMatch = message.reader().ReadLong();
                sbyte sizeIndex = message.reader().ReadByte();
                sbyte[][] target = new sbyte[sizeIndex][];
                for (int z = 0; z < target.Length; z++)
                {
                    target[z] = new sbyte[message.reader().ReadByte()];
                    message.reader().Read(target[z], 0, target[z].Length);
                }
                sbyte length = message.reader().ReadByte();
                sbyte[] playIds = new sbyte[0];
                if (length > 0)
                {
                    playIds = new sbyte[length];
                    message.reader().Read(playIds, 0, length);
                }
                sbyte rate = message.reader().ReadByte();
                int moneyWin = message.reader().ReadInt();
                int moneyPlayer = message.reader().ReadInt();
                string info = message.reader().ReadUTF();
                // The values are concatenated into one text for the log, starting with the
                // numbers. The same values are then passed unchanged to the slot dialog.
                CONST.DeoLog(typeBet + idMatch + rate + moneyWin + moneyPlayer + info);
                gameConTroller.dialogManager.getTrungPhucSinh().startSpine(target, rate, moneyWin, moneyPlayer, info, typeBet, idMatch, playIds);

            }

        }
        catch (System.Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    public void onInfoSlot(Message message)
    {
        try
        {
            sbyte size = message.reader().ReadByte();
            int[] stake_rate = new int[size];
            for (int i = 0; i < size; i++)
            {
                stake_rate[i] = message.reader().ReadInt();
            }
            gameConTroller.dialogManager.getTrungPhucSinh().onInfo(stake_rate);
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    public void onTopSlot(Message message)
    {
        try
        {
            gameConTroller.dialogManager.getDialogWaiting().OnHide();
            List<TopPlayerSlotInfo> listTop = new List<TopPlayerSlotInfo>();
            sbyte size = message.reader().ReadByte();
            for (int i = 0; i < size; i++)
            {
                TopPlayerSlotInfo playerInfo = new TopPlayerSlotInfo();
                playerInfo.name = message.reader().ReadUTF();
                playerInfo.bet = message.reader().ReadInt();
                playerInfo.win = message.reader().ReadInt();
                playerInfo.time = message.reader().ReadUTF();
                listTop.Add(playerInfo);
            }

            gameConTroller.dialogManager.getDialogBXH().onShowTPS(listTop);

        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    public void onUpdateQuest(Message message)
    {
        try
        {
            MyQuest me = new MyQuest();
            me.id = message.reader().ReadByte();
            me.type = message.reader().ReadByte();
            me.name = message.reader().ReadUTF();
            me.des = message.reader().ReadUTF();
            me.money = message.reader().ReadInt();
            me.process = message.reader().ReadInt();
            me.require = message.reader().ReadInt();
            me.status = message.reader().ReadByte();
            gameConTroller.dialogManager.getDialogQuest().updateQuest(me);
        }
        catch (System.Exception ex) { Debug.LogException(ex); }
    }

    /// <summary>
    /// The store config is marked done and re-applied, without reading the message or changing
    /// typeActive, unlike onUpdateOK.
    /// </summary>
    public void onUpdateStoreConfig(Message message)
    {
        InfoGame.storeConfig._done = true;
        gameConTroller.screenManager.currentStage.initStoreConfig();
    }
}
