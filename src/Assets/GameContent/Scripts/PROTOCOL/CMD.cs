// Every command id of the protocol. A request and the reply it gets share a name where they pair.
public class CMD
{
    // account
    public const sbyte LOGIN = 0;
    /// <summary>
    /// Negative ids travel as one unsigned byte in the frame head: NetworkUtil writes (byte)-1 =
    /// 255 and reads it back as (sbyte)255 = -1.
    /// </summary>
    public const sbyte FACEBOOK_LOGIN = -1;
    public const sbyte LOGIN_FAIL = 1;
    public const sbyte INFO_GAME = 2;
    public const sbyte REGISTER = 3;
    /// <summary>
    /// The gap 4 to 7 holds table commands further down. Values, not sections, must stay distinct,
    /// because MessageHandler.on keys a dictionary by id and a repeated id replaces the earlier
    /// mapping.
    /// </summary>
    public const sbyte REGISTER_FAIL = 8;
    public const sbyte GET_PASS = 9;
    public const sbyte PASS_FAIL = 10;
    public const sbyte CHECK_USERNAME = 11;
    /// <summary>
    /// UPDATE_VERSION and UPDATE_VERSION_TEXT both reach the overloaded onUpdateVersion.
    /// ProcessHandler tells them apart by parameter count, 1 and 3.
    /// </summary>
    public const sbyte UPDATE_VERSION = 12;
    public const sbyte UPDATE_VERSION_TEXT = 13;
    public const sbyte UPDATE_VERSION_NEW = 14;
    public const sbyte PROFILE = 16;
    public const sbyte UPDATE_OK = 17;
    public const sbyte UPDATE_STORE_CONFIG = 18;
    /// <summary>
    /// SendData.onUpdateProfile sends this id, and its reply goes to onResponseUpdate.
    /// PROFILE_UPDATED goes to onUpdateProfile instead.
    /// </summary>
    public const sbyte UPDATE_PROFILE = 19;
    public const sbyte PROFILE_UPDATED = 20;
    public const sbyte DETAIL_USER = 21;
    public const sbyte MESSAGE_SERVER = 23;
    public const sbyte KICK = 24;
    public const sbyte SYS_KICK = 25;
    public const sbyte PHONE_CSKH = 26;
    public const sbyte INTRODUCE_FRIEND = 27;
    /// <summary>
    /// SendData.changePass sends 28, and ProcessHandler maps nothing to it. A message arriving with
    /// this id would go to the second handler.
    /// </summary>
    public const sbyte CHANGE_PASS = 28;

    // lobby
    public const sbyte GAME_ID = 34;
    public const sbyte JOIN_GAME = 35;
    public const sbyte LIST_ROOM = 36;
    /// <summary>
    /// SendData.onJoinRoom sends this id, and the reply is routed to onListTable.
    /// </summary>
    public const sbyte JOIN_ROOM = 37;
    public const sbyte JOIN_ROOM_FAIL = 38;
    public const sbyte UPDATE_ROOM = 39;
    public const sbyte JOIN_TABLE = 40;
    public const sbyte JOIN_TABLE_FAIL = 41;
    public const sbyte AUTO_JOIN_TABLE = 42;
    public const sbyte USER_JOIN_TABLE = 43;
    public const sbyte USER_EXIT_TABLE = 44;
    public const sbyte INVITE = 45;
    /// <summary>
    /// Sent with gameId (sbyte), roomId and tableId (short) and money (int), 9 payload bytes in
    /// all.
    /// </summary>
    public const sbyte ACCEPT_INVITE = 46;
    public const sbyte LIST_INVITE = 47;
    public const sbyte UPDATE_MONEY_MESSAGE = 48;
    /// <summary>
    /// The request carries no payload, and the reply is routed to onResponseExit.
    /// </summary>
    public const sbyte EXIT_TABLE = 49;
    public const sbyte SET_MONEY_TABLE = 50;
    public const sbyte CHANGE_RULE_TBL = 51;
    public const sbyte SET_NEW_MASTER = 52;

    // every table
    public const sbyte START = 15;
    /// <summary>
    /// START itself is 15, in the gap of the account ids, so the numbering does not follow these
    /// sections.
    /// </summary>
    public const sbyte START_FAIL = 53;
    public const sbyte START_FOR_VIEW = 54;
    public const sbyte SET_TURN = 22;
    public const sbyte FIRE_CARD = 4;
    public const sbyte FIRE_CARD_FAIL = 55;
    public const sbyte READY = 56;
    /// <summary>
    /// 32 and 33 fill the gap just below the lobby's 34.
    /// </summary>
    public const sbyte ALL_CARD_FINISH = 32;
    public const sbyte FINISH_GAME = 33;
    public const sbyte FINISH_TURN = 57;
    public const sbyte CHAT = 58;
    public const sbyte MSG_CHAT = 59;
    /// <summary>
    /// 69 sits among the Phỏm and Chắn ids 66 to 74, which are all distinct from it.
    /// </summary>
    public const sbyte UPDATE_MONEY_TBL = 69;
    public const sbyte UPDATE_MONEY_TBL_NON_EFF = 60;
    public const sbyte TIME_AUTO_START = 61;
    /// <summary>
    /// -100 goes out as frame byte 156 and is read back as -100.
    /// </summary>
    public const sbyte INFO_CARD_PLAYER_IN_TBL = -100;
    public const sbyte INFO_ME = -88;
    public const sbyte INFO_WIN_PLAYER = 62;
    /// <summary>
    /// SendData.onSendSkipTurn sends it with no payload.
    /// </summary>
    public const sbyte SKIP = 63;

    // Phỏm, Chắn (PHandler)
    public const sbyte GET_CARD_NOC = 5;
    /// <summary>
    /// ProcessHandler maps none of the ids from here to THANG_NGAY. They reach PHandler only when
    /// it is set as the second handler.
    /// </summary>
    public const sbyte EAT_CARD = 6;
    public const sbyte EAT_CARD_FAIL = 64;
    public const sbyte BALANCE_CARD = 29;
    public const sbyte DROP_PHOM = 7;
    public const sbyte DROP_PHOM_FAIL = 65;
    public const sbyte ATTACH_CARD = 31;
    public const sbyte BAO_U = 30;
    public const sbyte DROP_PHOM_CHAN = 66;
    public const sbyte BOC_CAI_CHAN = 67;
    public const sbyte BAO_U_CHAN = 68;
    public const sbyte ALL_CARD_FINISH_CHAN = 70;
    public const sbyte LOI_CHAN = 71;
    public const sbyte GA_CHAN = 72;
    public const sbyte XET_DIEM = 73;
    public const sbyte THANG_NGAY = 74;

    // Sâm, Ba cây (TLMNHandler)
    public const sbyte BAO_XAM = 75;
    public const sbyte BEGIN_RISE_BACAY = 76;
    public const sbyte CUOC_3CAY = 77;
    public const sbyte FLIP_3CAY = 78;

    // Xì tố, Liêng, Joker17, Poker (XiToHandler)
    public const sbyte CUOC = 79;
    public const sbyte THEO = 80;
    public const sbyte GET_MONEY = 81;
    public const sbyte START_FLIP = 82;
    public const sbyte CARD_FLIP = 83;
    public const sbyte INFO_POKER_TBL = 84;
    public const sbyte ADD_CARD_TBL = 85;
    public const sbyte TIME_CHANGE_CARD = 86;
    public const sbyte CHANGE_CARDS = 87;

    // Mậu binh
    public const sbyte RANK_MAUBINH = 88;
    public const sbyte RANK_MAUBINH_NHANH = 89;
    public const sbyte FINAL_MAUBINH = 90;
    public const sbyte WIN_MAUBINH = 91;
    public const sbyte CARD_ALL_MAUBINH = 92;

    // mini-games
    public const sbyte START_MINI_GAME = 93;
    public const sbyte MINI_GAME_FINISH = 94;
    /// <summary>
    /// A request with no payload. The reply is routed to onInfoMiniGame.
    /// </summary>
    public const sbyte INFO_TX = 95;
    public const sbyte RISE_TX = 96;
    public const sbyte ALERT_GAME_MINI = 97;
    public const sbyte TOP_TX = 98;
    public const sbyte START_MINI_POKER = 99;
    public const sbyte INFO_MINI_POKER = 100;
    public const sbyte TOP_MINI_POKER = 101;
    public const sbyte START_SLOT = 102;
    public const sbyte INFO_SLOT = 103;
    public const sbyte TOP_SLOT = 104;
    /// <summary>
    /// SendData.startQuaySo sends 105, and the INFO_VQMM reply goes to the listener's getInfoVQMM.
    /// </summary>
    public const sbyte START_VQMM = 105;
    public const sbyte INFO_VQMM = 106;
    public const sbyte UPDATE_NUM_QS = 107;

    // mail, SMS, shop, rewards, events, chat
    public const sbyte INBOX = 108;
    public const sbyte DEL_MESSAGE = 109;
    public const sbyte READ_MESSAGE = 110;
    public const sbyte UNREAD_MESSAGE = 111;
    public const sbyte ALERT_LINK = 112;
    public const sbyte BOX_GIFT = 113;
    public const sbyte INFO_SMS = 114;
    public const sbyte SYNTAX_9029 = 115;
    public const sbyte INFO_SMS_APPSTORE = 116;
    public const sbyte INFO_GIFT = 117;
    public const sbyte SEND_GIFT = 118;
    public const sbyte GIFT_CODE = 119;
    /// <summary>
    /// Sent with idPlayer, an int telco, cardCode and serial. No reply mapping exists in
    /// ProcessHandler.
    /// </summary>
    public const sbyte CHARGING = 120;
    public const sbyte LIST_REWARD = 121;
    public const sbyte LIST_TRANS = 122;
    public const sbyte REJECT_TRANS = 123;
    public const sbyte NEW_EVENT = 124;
    public const sbyte COMPLETE_QUEST = 125;
    /// <summary>
    /// The positive ids run up to 126, so only 127 remains before the sbyte limit; any further id
    /// has to be negative.
    /// </summary>
    public const sbyte LIST_CHAT = 126;
}
