// The requests to the server: each builds a Message of its CMD id with its arguments in order
// (an array is a byte count then its elements) and sends it; the three that return the Message only build it.
public class SendData
{
    /// <summary>
    /// Writes the fields in argument order. A call with no fields gives an empty payload and a
    /// 5-byte frame.
    /// </summary>
    static Message message(sbyte cmd, params object[] fields)
    {
        Message m = new Message(cmd);
        foreach (object f in fields) write(m, f);
        return m;
    }

    /// <summary>
    /// Dispatches on runtime type, so the static type of each argument decides its width: a short
    /// takes 2 bytes, an int literal 4. A value of any other type, such as long or bool, adds no
    /// bytes.
    /// </summary>
    static void write(Message m, object f)
    {
        if (f is string) m.WriteUTF((string)f);
        else if (f is int) m.WriteInt((int)f);
        else if (f is short) m.WriteShort((short)f);
        else if (f is sbyte) m.WriteByte((sbyte)f);
        else if (f is int[])
        {
            // The count byte comes first, as MessageHandler.read expects on the receiving side.
            // For {3, 7} the bytes are 02, 00 00 00 03, 00 00 00 07.
            m.WriteByte((sbyte)((int[])f).Length);
            foreach (int i in (int[])f) m.WriteInt(i);
        }
        else if (f is sbyte[])
        {
            m.WriteByte((sbyte)((sbyte[])f).Length);
            // For sbyte arrays both the count and each element take one byte: {1, 2, 3} becomes 03
            // 01 02 03.
            foreach (sbyte b in (sbyte[])f) m.WriteByte(b);
        }
    }

    /// <summary>
    /// NetworkUtil.send returns without sending when there is no connection, so a request made
    /// while offline is dropped with no error.
    /// </summary>
    static void send(sbyte cmd, params object[] fields) { NetworkUtil.GI().send(message(cmd, fields)); }

    /// <summary>
    /// These three are built but not sent. NetworkUtil.connect takes such a Message and opens the
    /// connection before sending it. This payload is two ints, 8 bytes.
    /// </summary>
    public static Message getMessageInfoGame(int build, int version) { return message(CMD.INFO_GAME, build, version); }
    /// <summary>
    /// Four strings, each with its own 2-byte length prefix.
    /// </summary>
    public static Message onGetMessageRegister(string user, string pass, string x, string imei) { return message(CMD.REGISTER, user, pass, x, imei); }
    public static Message onGetMessagePass(string user) { return message(CMD.GET_PASS, user); }

    /// <summary>
    /// Sends the type int first, then the value string.
    /// </summary>
    public static void onUpdateProfile(int type, string value) { send(CMD.UPDATE_PROFILE, type, value); }
    public static void changePass(string oldPass, string newPass) { send(CMD.CHANGE_PASS, oldPass, newPass); }
    public static void onViewInfoFriend(string nick) { send(CMD.DETAIL_USER, nick); }
    public static void onKick(string nick) { send(CMD.KICK, nick); }

    public static void onJoinRoom(string nick, int roomId) { send(CMD.JOIN_ROOM, nick, roomId); }
    public static void onUpdateRoom() { send(CMD.UPDATE_ROOM); }
    /// <summary>
    /// tableId is a short and takes 2 bytes. The payload runs: idPlayer string, tableId, password
    /// string, money int.
    /// </summary>
    public static void onJoinTable(string idPlayer, short tableId, string password, int money) { send(CMD.JOIN_TABLE, idPlayer, tableId, password, money); }
    public static void onAutoJoinTable() { send(CMD.AUTO_JOIN_TABLE); }
    public static void onInviteFriend(string nick) { send(CMD.INVITE, nick); }
    /// <summary>
    /// The sbyte and short parameters keep the payload at 1 + 2 + 2 + 4 = 9 bytes.
    /// </summary>
    public static void onAcceptInviteFriend(sbyte gameId, short roomId, short tableId, int money) { send(CMD.ACCEPT_INVITE, gameId, roomId, tableId, money); }
    public static void onGetListInvite() { send(CMD.LIST_INVITE); }
    public static void onExitTable() { send(CMD.EXIT_TABLE); }

    public static void onStartGame() { send(CMD.START); }
    /// <summary>
    /// ready goes out as a full 4-byte int.
    /// </summary>
    public static void onReady(int ready) { send(CMD.READY, ready); }
    /// <summary>
    /// Both overloads use FIRE_CARD. This one sends a bare 4-byte int, while the array one sends a
    /// count byte first, so {5} becomes 01 00 00 00 05.
    /// </summary>
    public static void onFireCard(int card) { send(CMD.FIRE_CARD, card); }
    public static void onFireCard(int[] cards) { send(CMD.FIRE_CARD, cards); }
    public static void onSendMsgChat(string msg) { send(CMD.CHAT, msg); }
    public static void onSendSkipTurn() { send(CMD.SKIP); }

    public static void onGetCardNoc() { send(CMD.GET_CARD_NOC); }
    public static void onGetCardFromPlayer() { send(CMD.EAT_CARD); }
    /// <summary>
    /// The cards go out as a count byte then one int each.
    /// </summary>
    public static void onHaPhom(int[] cards) { send(CMD.DROP_PHOM, cards); }
    public static void guiBai(int[] cards) { send(CMD.ATTACH_CARD, cards); }
    public static void baoU() { send(CMD.BAO_U); }
    public static void baoxam(int yes) { send(CMD.BAO_XAM, yes); }
    public static void onSendCuocBC(int value) { send(CMD.CUOC_3CAY, value); }
    public static void onFlip3Cay() { send(CMD.FLIP_3CAY); }
    /// <summary>
    /// type and money go out as two ints, in that order.
    /// </summary>
    public static void onCuocXT(int type, int money) { send(CMD.CUOC, type, money); }
    public static void onAccepFollow() { send(CMD.THEO); }
    public static void onSendGetMoney(int money) { send(CMD.GET_MONEY, money); }
    public static void onFinalMauBinh(int[] cards) { send(CMD.FINAL_MAUBINH, cards); }

    public static void onGetInfoTX() { send(CMD.INFO_TX); }
    public static void onRiseTX(int type, int money) { send(CMD.RISE_TX, type, money); }
    public static void onGetTopTaiXiu() { send(CMD.TOP_TX); }
    /// <summary>
    /// typeBet is an sbyte, so the payload is a single byte.
    /// </summary>
    public static void startMiniPoker(sbyte typeBet) { send(CMD.START_MINI_POKER, typeBet); }
    public static void onGetInfoMiniPoker() { send(CMD.INFO_MINI_POKER); }
    public static void onGetTopMiniPoker() { send(CMD.TOP_MINI_POKER); }
    /// <summary>
    /// The payload is one typeBet byte, then the lines count byte, then one byte per line.
    /// </summary>
    public static void startSlot(sbyte typeBet, sbyte[] lines) { send(CMD.START_SLOT, typeBet, lines); }
    public static void onGetInfoSlot() { send(CMD.INFO_SLOT); }
    public static void onGetTopSlot() { send(CMD.TOP_SLOT); }
    public static void startQuaySo() { send(CMD.START_VQMM); }
    public static void getInfoVQMM() { send(CMD.INFO_VQMM); }

    public static void onReadMessage(int id) { send(CMD.READ_MESSAGE, id); }
    public static void onDelMessage(int id) { send(CMD.DEL_MESSAGE, id); }
    public static void onSendSmsSyntax() { send(CMD.INFO_SMS); }
    public static void getSMS9029Syntax() { send(CMD.SYNTAX_9029); }
    /// <summary>
    /// telco is an int, between the idPlayer and cardCode strings.
    /// </summary>
    public static void doCharging(string idPlayer, int telco, string cardCode, string serial) { send(CMD.CHARGING, idPlayer, telco, cardCode, serial); }
    public static void onGetInfoGift() { send(CMD.INFO_GIFT); }
    public static void onSendGift(int id) { send(CMD.SEND_GIFT, id); }
    public static void onSendGiftCode(string code) { send(CMD.GIFT_CODE, code); }
    public static void onGetListTrans() { send(CMD.LIST_TRANS); }
    public static void onRejectTrans(string transId) { send(CMD.REJECT_TRANS, transId); }
    /// <summary>
    /// The id goes out as a 4-byte int.
    /// </summary>
    public static void onSendCompleteQuest(int id) { send(CMD.COMPLETE_QUEST, id); }
}
