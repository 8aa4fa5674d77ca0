/*
 * Shared table logic for the card games: seating, master and ready state, game start and end, the
 * turn countdown, money and chat. Network handlers call its public methods, and each game
 * overrides the virtual hooks. Seat 0 is always the local player. A fresh game runs startTableOk,
 * then InitNewGame, then DealCard. A rejoin runs InfoCardPlayerInTbl for card counts, then
 * OnInfoMe for my own hand.
 */
using System.Collections.Generic;
using UnityEngine;

public class CasinoController : StageController
{
    public Player[] players;
    public CardGroup cardGroup, cardGroupSpecial;
    public CommonCasino commonCasino;
    public CountDown countDownStart;
    public Transform[] cardTransform;
    public Transform[] cardNumbers;
    public Transform tableCardPosition;
    public Transform myPlayerPositionPlaying;

    /// <summary>
    /// Copied from gameController in initStage, before initCasino reads it.
    /// </summary>
    public int gameID;
    public int testNumberPlayer;
    public float cardMargin;
    public TableInfo tableInfo = new TableInfo();
    public GameData gameData;
    public List<string> playingName = new List<string>();
    public bool isPlaying, myPlayerInMatch, haveRegisterLeave;
    public Hand playerHand;
    /// <summary>
    /// Card counts in playingName order, taken from a rejoin; null after a fresh start, when every
    /// player gets numberCardDeal.
    /// </summary>
    public int[] cardNumberData;
    /// <summary>
    /// Scale for each kind of card use. initCasino adds pixel Width and Height keys; for example,
    /// board 0.5 gives boardWidth 50 and boardHeight 70 at RATIO 1.
    /// </summary>
    public Dictionary<string, float> CARD_SIZE = new Dictionary<string, float>
    {
        { "small", 0.5f }, { "big", 0.7f }, { "show", 0.6f }, { "board", 0.5f }, { "take", 0.5f }, { "mySmall", 0.6f }
    };
    /// <summary>
    /// The seat whose turn countdown is running, or null.
    /// </summary>
    protected Player currentPlayer;
    /// <summary>
    /// Seat 0's layout position, saved so the seat can return there after moving to the playing
    /// spot.
    /// </summary>
    private Vector3 myPlayerPosition;

    public override void initStage()
    {
        base.initStage();
        gameID = gameController.gameID;
        initCasino();
    }

    public virtual void initCasino()
    {
        gameData = GameIDMap.Get(gameID);
        // Loops over a copy of the keys, because adding entries to a dictionary while enumerating
        // its Keys throws InvalidOperationException.
        foreach (string key in new List<string>(CARD_SIZE.Keys))
        {
            CARD_SIZE[key + "Width"] = CARD_SIZE[key] * CONST.CARD_SIZE_WIDTH * CONST.RATIO;
            CARD_SIZE[key + "Height"] = CARD_SIZE[key] * CONST.CARD_SIZE_HEIGHT * CONST.RATIO;
        }
        // Half the width of a small card: 0.5 × 100 × 0.5 = 25 at RATIO 1.
        cardMargin = CARD_SIZE["smallWidth"] * 0.5f;
        foreach (CardGroup group in new[] { cardGroup, cardGroupSpecial })
        {
            // Both groups get the same dictionary object, not a copy.
            group.CARD_SIZE = CARD_SIZE;
            group.cardType = gameData.cardType;
        }
        playerHand = new Hand(gameID);
        myPlayerPosition = players[0].transform.position;
        for (int i = 0; i < players.Length; i++)
        {
            players[i].pos = i;
            players[i].setExit();
        }
        countDownStart.StopCountDown();
    }

    //=====================================
    //        JOIN, SEATS, MASTER
    //=====================================
    public virtual void OnJoinTableSuccess(TableInfo info)
    {
        tableInfo = info;
        isPlaying = info.isPlaying;
        int start = 0;
        foreach (PlayerInfo playerInfo in info.playerInfo)
        {
            // If my nick is absent from the list, start stays 0.
            if (playerInfo.nick == InfoGame.mainInfo.idPlayer) start = playerInfo.posServer;
        }
        players[0].playerInfo.posServer = start;
        foreach (PlayerInfo playerInfo in info.playerInfo)
        {
            setPlayerInfo(playerInfo, start);
        }
        onJoinTableSuccess(info.master);
    }

    public virtual void onJoinTableSuccess(string master)
    {
    }

    // start: my server position, so that I sit at seat 0 and the others follow in server order
    public virtual void setPlayerInfo(PlayerInfo playerInfo, int start)
    {
        playerInfo.isMaster = playerInfo.nick == tableInfo.master;
        // Adding numberPlayer keeps the value non-negative. For example, with 4 seats and me at
        // server position 2, server position 1 goes to seat (1 - 2 + 4) % 4 = 3.
        players[(playerInfo.posServer - start + tableInfo.numberPlayer) % tableInfo.numberPlayer].CreateInfoPlayer(playerInfo);
    }

    public Player getPlayer(string nick)
    {
        foreach (Player player in players)
        {
            // Returns null for a nick with no seat. removePlayer, onReady, onNickSkip and
            // InitNewGame use the result directly, so the nick must be seated.
            if (player.isSit && player.playerInfo.nick == nick) return player;
        }
        return null;
    }

    public void removePlayer(string nick)
    {
        Player player = getPlayer(nick);
        player.setExit();
        player.playerInfo = new PlayerInfo();
        playingName.Remove(nick);
    }

    public virtual void setMaster(string master)
    {
        tableInfo.master = master;
        foreach (Player player in players)
        {
            if (player.isSit) player.setMaster(player.playerInfo.nick == master);
        }
    }

    public virtual void onReady(string nick, bool ready)
    {
        getPlayer(nick).setReady(ready);
    }

    public void setRegisterLeave(bool registerLeave)
    {
        haveRegisterLeave = registerLeave;
    }

    public void changeBackButton(sbyte style)
    {
        setRegisterLeave(style == 1);
    }

    public int getTotalPlayer()
    {
        int total = 0;
        foreach (Player player in players)
        {
            if (player.isSit) total++;
        }
        return total;
    }

    public int getTotalPlayerReady()
    {
        int total = 0;
        foreach (Player player in players)
        {
            // The master counts as ready without pressing ready.
            if (player.isSit && (player.playerInfo.isReady || player.playerInfo.isMaster)) total++;
        }
        return total;
    }

    public void SetMyPlayerPosition(bool isStart, bool isReverseData)
    {
        // Does nothing for a spectator. Otherwise seat 0 moves to the playing spot when a game
        // starts and back at other times, and the order of the hand may be reversed.
        if (!myPlayerInMatch) return;
        players[0].transform.position = isStart ? myPlayerPositionPlaying.position : myPlayerPosition;
        if (isReverseData) playerHand.Reverse();
    }

    //=====================================
    //              GAME
    //=====================================
    public virtual void startTableOk(int[] cardHand, Message msg, string[] nickPlay)
    {
        playingName = new List<string>(nickPlay);
        myPlayerInMatch = playingName.IndexOf(players[0].playerInfo.nick) != -1;
        isPlaying = true;
        // Drops any rejoin counts so that InitNewGame gives every player numberCardDeal.
        cardNumberData = null;
        // The hand is set before InitNewGame and DealCard, which subclasses override and may read
        // it in.
        playerHand = new Hand(gameID, cardHand);
        InitNewGame();
        DealCard();
    }

    public virtual void onStartFail()
    {
    }

    public virtual void InitNewGame()
    {
        OnClearBoard(false);
        for (int i = 0; i < playingName.Count; i++)
        {
            getPlayer(playingName[i]).cardNumber = cardNumberData != null ? cardNumberData[i] : gameData.numberCardDeal;
        }
    }

    // newGame: the players of the last game are forgotten too
    public void OnClearBoard(bool newGame)
    {
        cardGroup.Clear();
        cardGroupSpecial.Clear();
        foreach (Player player in players)
        {
            player.resetData();
        }
        players[0].transform.position = myPlayerPosition;
        // The player list is kept unless newGame is set, so InitNewGame can clear the board and
        // still set the card counts.
        if (newGame)
        {
            playingName.Clear();
            myPlayerInMatch = false;
        }
        OnClearBoardSuccess();
    }

    public virtual void OnClearBoardSuccess()
    {
    }

    public virtual void DealCard()
    {
    }

    public virtual void InfoCardPlayerInTbl(OnInfoPlayer data)
    {
        playingName = new List<string>(data.playingName);
        myPlayerInMatch = playingName.IndexOf(players[0].playerInfo.nick) != -1;
        isPlaying = true;
        cardNumberData = data.numCards;
    }

    public virtual void OnInfoMe(OnInfoMe data)
    {
        myPlayerInMatch = true;
        haveRegisterLeave = data.haveRegisterLeave == 1;
        playerHand = new Hand(gameID, data.cardHand);
    }

    public virtual void AllCardFinish(string nick, int[] card)
    {
    }

    public virtual void OnFinishGame(PlayerInfoOver[] playerInfo, Message message)
    {
        isPlaying = false;
        if (currentPlayer != null) currentPlayer.StopCountdown();
        currentPlayer = null;
        InfoGame.KetquaVanDau.gameID = gameID;
        InfoGame.KetquaVanDau.playerInfo.Clear();
        foreach (PlayerInfoOver info in playerInfo)
        {
            Player player = getPlayer(info.name);
            // Results for nicks with no seat are skipped and left out of KetquaVanDau.
            if (player == null) continue;
            info.full_name = player.playerInfo.full_name;
            info.isMe = player.isMyPlayer();
            // My cards come from playerHand; every other player's come from their seat's own hand.
            Hand hand = info.isMe ? playerHand : player.hand;
            if (hand != null) info.cards = hand.toCardIdArray();
            if (info.rank == 1) player.StartWinEffect();
            InfoGame.KetquaVanDau.playerInfo.Add(info);
        }
        foreach (Player player in players)
        {
            if (player.isSit) player.setReady(false);
        }
    }

    public virtual void clickOnButton(string button)
    {
    }

    public virtual void disableAllBtnTable()
    {
    }

    //=====================================
    //              TURN
    //=====================================
    public void setTurn(string turnName, int moneyCuoc = 0)
    {
        setTurnToPlayer(turnName, tableInfo.timerTurnTable, moneyCuoc);
    }

    public virtual void setTurnToPlayer(string nick, int time, int moneyCuoc = 0)
    {
        if (currentPlayer != null) currentPlayer.StopCountdown();
        currentPlayer = getPlayer(nick);
        // The first argument never drops below the table's turn time; for example, a 20 s table
        // with time 12 passes (20, 12).
        if (currentPlayer != null) currentPlayer.StartCountdown(Mathf.Max(tableInfo.timerTurnTable, time), time);
    }

    public bool CheckIsCurrentTurn()
    {
        return currentPlayer != null && currentPlayer.isMyPlayer();
    }

    // the playing player sitting before this one
    public Player getPrevPlayer(Player player)
    {
        for (int i = 1; i < players.Length; i++)
        {
            // Walks backward with wrap-around. For example, with 4 seats and pos 0 it checks seats
            // 3, 2 and 1, skipping empty seats and seated players who are not in this game.
            Player prev = players[(player.pos - i + players.Length) % players.Length];
            if (prev.isSit && playingName.IndexOf(prev.playerInfo.nick) != -1) return prev;
        }
        return null;
    }

    public virtual void onFireCard(string nick, string turnName, int[] card)
    {
    }

    public virtual void onFireCardFail()
    {
    }

    public void onNickSkip(string nick, string turnName)
    {
        getPlayer(nick).SetPlayerState(SpritePath.ACTION_BOLUOT, true, -50f, 80f);
        setTurn(turnName);
    }

    public void onTimeAuToStart(int time)
    {
        countDownStart.StartCountDown(time);
    }

    public void onStopCountDown()
    {
        countDownStart.StopCountDown();
    }

    //=====================================
    //          MONEY, CHAT, LEAVE
    //=====================================
    public void onUpdateMoneyTblNonEff(PlayerInfo playerInfo)
    {
        Player player = getPlayer(playerInfo.nick);
        if (player == null) return;
        // Only my own seat updates the global balance; each seat displays folowMoney.
        if (player.isMyPlayer()) InfoGame.mainInfo.money = playerInfo.money;
        player.playerInfo.money = playerInfo.money;
        player.setMoney(playerInfo.folowMoney);
    }

    public void onUpdateMoneyTbl(PlayerInfo[] playerInfo)
    {
        foreach (PlayerInfo info in playerInfo)
        {
            Player player = getPlayer(info.nick);
            if (player == null) continue;
            // The floating text shows the new folowMoney minus the old one, so it must run before
            // onUpdateMoneyTblNonEff overwrites the old value.
            player.createMoneyText(info.folowMoney - player.playerInfo.folowMoney, commonCasino.prefabMoneyTextEff);
            onUpdateMoneyTblNonEff(info);
        }
    }

    public void onMsgChat(string nick, string msg)
    {
        Player player = getPlayer(nick);
        if (player != null) player.setTextChat(msg);
    }

    public void resetData()
    {
        isPlaying = false;
        // Clears the board and forgets the last game's players, then empties every seat.
        OnClearBoard(true);
        foreach (Player player in players)
        {
            player.setExit();
        }
    }
}
