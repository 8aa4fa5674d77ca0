// The commands of every game; an id it does not know goes to the second handler of the game being played.
public class ProcessHandler : MessageHandler
{
    static ProcessHandler instance = new ProcessHandler();
    /// <summary>
    /// Static and null until set. With null, an id this table lacks makes processMessage return
    /// false.
    /// </summary>
    static MessageHandler secondHandler;

    public static ProcessHandler getInstance() { return instance; }
    public static void setSecondHandler(MessageHandler handler) { secondHandler = handler; }

    public override bool processMessage(Message msg)
    {
        // The && binds first. An id found in this table never reaches the second handler, and
        // false comes back only when neither handler maps the id.
        return base.processMessage(msg) || secondHandler != null && secondHandler.processMessage(msg);
    }

    ProcessHandler()
    {
        // These registrations run during static initialisation of instance. A bad callback name
        // therefore surfaces as a TypeInitializationException on first use of ProcessHandler.
        on(CMD.LOGIN, "onLoginSuccess");
        on(CMD.LOGIN_FAIL, "onLoginFail");
        on(CMD.INFO_GAME, "onInfoGame");
        on(CMD.REGISTER, "onRegSuccess");
        on(CMD.REGISTER_FAIL, "onRegFail");
        on(CMD.GET_PASS, "onGetPass");
        on(CMD.PASS_FAIL, "onPassFail");
        on(CMD.CHECK_USERNAME, "onCheckUsername");
        // onUpdateVersion is overloaded, so the count picks the overload: 1 parameter here, 3 for
        // UPDATE_VERSION_TEXT.
        on(CMD.UPDATE_VERSION, "onUpdateVersion", 1);
        on(CMD.UPDATE_VERSION_TEXT, "onUpdateVersion", 3);
        on(CMD.UPDATE_VERSION_NEW, "onUpdateVersionNew");
        on(CMD.PROFILE, "onProfile");
        on(CMD.UPDATE_OK, "onUpdateOK");
        on(CMD.UPDATE_STORE_CONFIG, "onUpdateStoreConfig");
        // The crossing is deliberate to keep straight: UPDATE_PROFILE goes to onResponseUpdate,
        // and PROFILE_UPDATED goes to onUpdateProfile.
        on(CMD.UPDATE_PROFILE, "onResponseUpdate");
        on(CMD.PROFILE_UPDATED, "onUpdateProfile");
        on(CMD.DETAIL_USER, "onDetailUser");
        on(CMD.MESSAGE_SERVER, "onMessageServer");
        on(CMD.KICK, "onKickOK");
        on(CMD.SYS_KICK, "onSysKick");
        on(CMD.PHONE_CSKH, "onGetPhoneCSKH");
        on(CMD.INTRODUCE_FRIEND, "onIntroduceFriend");

        on(CMD.GAME_ID, "onGameID");
        on(CMD.JOIN_GAME, "onJoinGame");
        on(CMD.LIST_ROOM, "onListRoom");
        // The reply to SendData.onJoinRoom goes to onListTable.
        on(CMD.JOIN_ROOM, "onListTable");
        on(CMD.JOIN_ROOM_FAIL, "onJoinRoomFail");
        on(CMD.UPDATE_ROOM, "onUpdateRoom");
        on(CMD.JOIN_TABLE, "onJoinTableSuccess");
        on(CMD.JOIN_TABLE_FAIL, "onJoinTableFail");
        on(CMD.USER_JOIN_TABLE, "onUserJoinTable");
        on(CMD.USER_EXIT_TABLE, "onUserExitTable");
        on(CMD.INVITE, "onInvite");
        on(CMD.LIST_INVITE, "onListInvite");
        on(CMD.UPDATE_MONEY_MESSAGE, "onUpdateMoneyMessage");
        // The EXIT_TABLE reply goes to onResponseExit. USER_EXIT_TABLE above reaches
        // onUserExitTable for other players leaving.
        on(CMD.EXIT_TABLE, "onResponseExit");
        on(CMD.SET_MONEY_TABLE, "onSetMoneyTable");
        on(CMD.CHANGE_RULE_TBL, "onChangeRuleTbl");
        on(CMD.SET_NEW_MASTER, "onSetNewMaster");

        on(CMD.START, "onStartSuccess");
        on(CMD.START_FAIL, "onStartFail");
        on(CMD.START_FOR_VIEW, "onStartForView");
        on(CMD.SET_TURN, "onSetTurn");
        on(CMD.FIRE_CARD, "onFireCard");
        on(CMD.FIRE_CARD_FAIL, "onFireCardFail");
        on(CMD.READY, "onReady");
        on(CMD.ALL_CARD_FINISH, "onAllCardPlayerFinish");
        on(CMD.FINISH_GAME, "onFinishGame");
        on(CMD.FINISH_TURN, "onFinishTurn");
        on(CMD.CHAT, "onChatMessage");
        on(CMD.MSG_CHAT, "onMsgChat");
        on(CMD.UPDATE_MONEY_TBL, "onUpdateMoneyTbl");
        on(CMD.UPDATE_MONEY_TBL_NON_EFF, "onUpdateMoneyTblNonEff");
        on(CMD.TIME_AUTO_START, "onTimeAuToStart");
        // A negative id, read back from frame byte 156. Its callback name has no "on" prefix.
        on(CMD.INFO_CARD_PLAYER_IN_TBL, "InfoCardPlayerInTbl");
        on(CMD.INFO_ME, "onInfoMe");
        on(CMD.INFO_WIN_PLAYER, "infoWinPlayer");

        // The Mậu binh ids are mapped here, so the second handler never sees them.
        on(CMD.RANK_MAUBINH, "onRankMauBinh");
        on(CMD.RANK_MAUBINH_NHANH, "onRankMauBinhNhanh");
        on(CMD.FINAL_MAUBINH, "onFinalMauBinh");
        on(CMD.WIN_MAUBINH, "onWinMauBinh");
        on(CMD.CARD_ALL_MAUBINH, "onCardAllMauBinh");

        on(CMD.START_MINI_GAME, "onStartMiniGame");
        on(CMD.MINI_GAME_FINISH, "onMiniGameFinish");
        // The mini-game ids share this table with the table ids and need no second handler.
        on(CMD.INFO_TX, "onInfoMiniGame");
        on(CMD.RISE_TX, "onMiniGameRise");
        on(CMD.ALERT_GAME_MINI, "onAlertGameMini");
        on(CMD.TOP_TX, "onTopTX");
        on(CMD.START_MINI_POKER, "onStartMiniPoker");
        on(CMD.INFO_MINI_POKER, "onInfoMiniPoker");
        on(CMD.TOP_MINI_POKER, "onTopMiniPoker");
        on(CMD.START_SLOT, "onStartSlot");
        on(CMD.INFO_SLOT, "onInfoSlot");
        on(CMD.TOP_SLOT, "onTopSlot");
        on(CMD.START_VQMM, "onStartVQMM");
        // Both the request sender and this callback are named getInfoVQMM.
        on(CMD.INFO_VQMM, "getInfoVQMM");
        on(CMD.UPDATE_NUM_QS, "onUpdateNumQS");

        on(CMD.INBOX, "onInboxMessage");
        on(CMD.DEL_MESSAGE, "onDelMessage");
        on(CMD.READ_MESSAGE, "onReadMessage");
        on(CMD.UNREAD_MESSAGE, "onUnReadMessage");
        on(CMD.ALERT_LINK, "onGetAlertLink");
        on(CMD.BOX_GIFT, "onGetBoxGift");
        on(CMD.INFO_SMS, "onInfoSMS");
        on(CMD.SYNTAX_9029, "onSyntax9029");
        on(CMD.INFO_SMS_APPSTORE, "onInfoSMSAppStore");
        // The callback name InfoGift has no "on" prefix; the lookup matches names exactly.
        on(CMD.INFO_GIFT, "InfoGift");
        on(CMD.LIST_REWARD, "onListReward");
        on(CMD.LIST_TRANS, "onListTrans");
        on(CMD.REJECT_TRANS, "onRejectTrans");
        on(CMD.NEW_EVENT, "onNewEvent");
        on(CMD.COMPLETE_QUEST, "onUpdateQuest");
        // Requests such as CHANGE_PASS, AUTO_JOIN_TABLE, ACCEPT_INVITE, SKIP, CHARGING, SEND_GIFT
        // and GIFT_CODE have no entry here. A message arriving with those ids falls to the second
        // handler.
        on(CMD.LIST_CHAT, "onListChat");
    }
}
