/*
 * Runs a 13-card table where each player arranges his hand into three chi groups during a timed
 * sort phase; the server then reveals the results chi by chi. Cards sit in a grid of rows of 3, 5
 * and 5 placed by getCardEndPosition: own cards at big scale while sorting and mySmall scale once
 * done, other seats at small scale. updateChiText evaluates the own hand after deals and
 * rearrangements and stores the result in handResult, which later gives the own chi labels and the
 * final sort. A countdown polled from runUpdate sends the arrangement by itself when under two
 * seconds remain, guarded by hasSendCard.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MauBinhController : CasinoController
{
    public Button buttonXepXong;

    public Button buttonXepLai;

    public Button buttonTuDongXep;

    public GameObject chiTextGroup;

    public Text[] allChiText;

    public GameObject binhLungText;

    //+ Show with MauBinhController.showChiText() when player get P11
    public Image mauBinhChiText;
    public Text sortCountDownText;

    //+ Scale when show down: for the time use my hand card position update
    private Vector3 myPlayerCardPosition;

    /// <summary>
    /// Face-down card origin per seat index, built in initCasino. Seat 1's grid lies to the left of
    /// its player; the others lie to the right.
    /// </summary>
    private Vector3[] cardPlayerPosition;

    //+ Use to gen
    private int[][] chiIndexParams = { new[] { 0, 3}, new[] { 3, 8 }, new[] { 8, 13 } };

    /// <summary>
    /// Middle card of each group in cardObjects (1 of 0-2, 5 of 3-7, 10 of 8-12), indexed like
    /// chiIndexParams and used to place a group's hand-type label.
    /// </summary>
    private int[] midCardIndex = { 1, 5, 10 };

    /// <summary>
    /// The sort countdown runs from this moment for turnTimeMB seconds; updateSortCountDownText
    /// derives the remaining time from both.
    /// </summary>
    DateTime timeStartMB = DateTime.Now;
    int turnTimeMB = 0;

    /// <summary>
    /// Latest evaluation of the own hand. updateChiText and DealCard write it; createChiCardText
    /// and onFinalMauBinh read it.
    /// </summary>
    private MauBinh.HandTypeMauBinh handResult;

    /// <summary>
    /// Kept so a new showChiText can kill a sequence that is still playing.
    /// </summary>
    private Sequence chiTextTween;

    //=====================================
    //              INIT
    //=====================================
    public override void initCasino()
    {
        // Scales are set before base.initCasino; mySmall is the own hand's size after sorting is
        // done.
        CARD_SIZE["small"] = 5 / 10f;
        CARD_SIZE["mySmall"] = 6 / 10f;
        CARD_SIZE["big"] = 8 / 10f;
        testNumberPlayer = 4;
        base.initCasino();
        // Each origin is half a player width plus three quarters of a small card right of the
        // seat. Seat 1 is instead half a player width plus 2.75 small widths to its left. All are
        // lowered by half a player height and raised by 0.6 of a small card height.
        cardPlayerPosition = new Vector3[]{players[0].transform.position + new Vector3(CONST.PLAYER_WIDTH / 2 * CONST.RATIO + 
                                            CARD_SIZE["smallWidth"] * 3 / 4f,
                                            -CONST.PLAYER_HEIGHT / 2 * CONST.RATIO + CARD_SIZE["smallHeight"] * (6 / 10f)),
                                            players[1].transform.position + new Vector3(-CONST.PLAYER_WIDTH / 2 * CONST.RATIO -
                                            CARD_SIZE["smallWidth"] * 11 / 4f,
                                            -CONST.PLAYER_HEIGHT / 2 * CONST.RATIO + CARD_SIZE["smallHeight"] * (6 / 10f)),
                                            players[2].transform.position + new Vector3(CONST.PLAYER_WIDTH / 2 * CONST.RATIO +
                                            CARD_SIZE["smallWidth"] * 3 / 4f,
                                            -CONST.PLAYER_HEIGHT / 2 * CONST.RATIO + CARD_SIZE["smallHeight"] * (6 / 10f)),
                                            players[3].transform.position + new Vector3(CONST.PLAYER_WIDTH / 2 * CONST.RATIO +
                                            CARD_SIZE["smallWidth"] * 3 / 4f,
                                            -CONST.PLAYER_HEIGHT / 2 * CONST.RATIO + CARD_SIZE["smallHeight"] * (6 / 10f))
                                            };
        myPlayerCardPosition = myPlayerPositionPlaying.position + 
                                new Vector3(CONST.PLAYER_WIDTH / 2 * CONST.RATIO + CARD_SIZE["bigWidth"] * 3 / 4f,
                                -CONST.PLAYER_HEIGHT / 2 * CONST.RATIO + CARD_SIZE["bigHeight"] / 2);

        cardMargin = CARD_SIZE["bigWidth"] * 0.8f;

        // Button handlers are bound once here; the buttons and the chi and countdown texts stay
        // hidden until a deal or a rejoin shows them.
        buttonXepXong.onClick.AddListener(() => { clickXepXong(); });
        buttonXepLai.onClick.AddListener(clickXepLai);
        buttonTuDongXep.onClick.AddListener(clickTuDongXep);
        chiTextGroup.SetActive(false);
        sortCountDownText.gameObject.SetActive(false);
        mauBinhChiText.gameObject.SetActive(false);
    }
    public override void runUpdate()
    {
        base.runUpdate();
        // Polls the countdown each update; this poll also triggers the automatic send.
        updateSortCountDownText();
    }

    //=====================================
    //             START GAME
    //=====================================
    public override void startTableOk(int[] cardHand, Message msg, string[] nickPlay)
    {
        base.startTableOk(cardHand, msg, nickPlay);
        // The sort time is 60 s without a message; otherwise it is the message's first byte.
        int turnTime = 60;
        if (msg != null)
        {
            IMessage reader = msg.reader();
            turnTime = reader.ReadByte();            
        }
        onStartSortCountDown(turnTime);
        enableButtonsOnTurn();
    }

	public override void InitNewGame()
	{
		base.InitNewGame();
		// Cleared so the new round's countdown may send the arrangement again.
		hasSendCard = false;
	}

    public override void OnClearBoardSuccess()
    {
        base.OnClearBoardSuccess();
        chiTextGroup.SetActive(false);
    }

    public override void InfoCardPlayerInTbl(OnInfoPlayer data)
    {
        base.InfoCardPlayerInTbl(data);
	    InitNewGame();

        // InitNewGame has already cleared hasSendCard, so this countdown can send by itself.
        onStartSortCountDown(data.time);
        for (int nameIndex = 0; nameIndex < playingName.Count; nameIndex++)
        {
            string playerName = playingName[nameIndex];
            Player player = getPlayer(playerName);
            if (player.isMyPlayer()) continue; // my hand and its state come with onInfoMe
            PlayerInfoTable playerInfoTable = data.playerInfo[nameIndex];
            // data.playerInfo is read at the same index as playingName.
            setPlayerSortState(player, playerInfoTable.isDangXep);

            // Places 13 face-down placeholders with card id 0 directly at their grid slots, with
            // no delay and no deal motion.
            for (int i = 0; i < 13; i++)
            {
                int cardIndex = i;
                float[] cardPosData = getCardEndPosition(player, cardIndex, false);
                cardGroup.CreateNewCard(cardIndex, cardNumber: 0, cardObjects: player.cardObjects, cardId: 0,
                                                faceUp: false, startPosition: Vector3.zero,
                                                endPosition: new Vector2(cardPosData[0], cardPosData[1]), faceUpCallback: null, 
                                                createCoverCard: false, coverCardCallback: null, cardMargin: 0, timeDelay: 0, stackCard: false, 
                                        scale: CARD_SIZE["small"]);
            }
        }
    }

    public override void OnInfoMe(OnInfoMe data)
    {
        base.OnInfoMe(data);

        Player myPlayer = players[0];
        // The hand is laid out in reverse of the received order. DealCard and onCardAllMauBinh
        // reverse it the same way, and AllCardFinish reads ids from the end of the list.
        playerHand.Reverse();

        //+ Deal card normal
        for (int i = 0; i < playerHand.Count; i++)
        {
            int cardIndex = i;
            float[] cardPosData = getCardEndPosition(myPlayer, cardIndex, false);

            cardGroup.CreateNewCard(cardIndex, cardNumber: 0, cardObjects: myPlayer.cardObjects, cardId: playerHand[i].cardId,
                                    faceUp: true, startPosition: Vector3.zero,
                                    endPosition: new Vector2(cardPosData[0], cardPosData[1]), faceUpCallback: null,
                                    createCoverCard: false, coverCardCallback: null, cardMargin: 0, timeDelay: 0,
                                    stackCard: false, scale: cardPosData[2]);
        }
        onStartCreateCard();

        //+ Restore state
        if (data.isDangXep) clickXepLai();
        else onFinalMauBinh(myPlayer.playerInfo.nick);

        // The countdown text is still active only while sort time remains. In that case a sorting
        // player gets the sort buttons and a finished player gets the redo button; otherwise no
        // buttons show.
        if (sortCountDownText.gameObject.activeSelf)
        {
            enableButtonsOnTurn(!data.isDangXep);
        }
        else
        {
            removeButtons();
        }
    }

    //+ Only enable when IsGameEndAllCard is true
    public override void AllCardFinish (string nick, int[] card)
    {
        base.AllCardFinish (nick, card);

        Player player = getPlayer(nick);
        // The server's list becomes the player's hand. If GetUnsetCardObj reports card objects
        // without ids, each object i gets card[max - i - 1] to match the reversed layout, and is
        // shown and turned face up.
        player.hand = new Hand(gameID, card);

        //+ Open down deal down card if not open
        cardGroup.showAllCards(card);

        //+ Fix bug phai setcardpos truoc khi show card up
        if (cardGroup.GetUnsetCardObj(player.cardObjects))
        {
            for (int i = 0, max = card.Length; i < max; i++)
            {
                CommonCard cardObj = player.cardObjects[i].GetComponent<CommonCard>();
                cardGroup.SetCardId(cardObj.gameObject, card[max - i - 1]);
                cardGroup.showCardFn(cardObj.gameObject);
                cardObj.FaceUp();
            }
        }
    }


    //=====================================
    //           MAU BINH
    //=====================================
    private bool hasSendCard = false;
    /// <summary>
    /// Takes the server's arrangement as the own hand, reversed to match the layout, then ends the
    /// turn: buttons go, cards move to the small done layout, labels refresh and dragging stops.
    /// </summary>
    public void onCardAllMauBinh(int[] cardHand)
    {
        playerHand.removeAll();
        playerHand.addCards(cardHand);
        playerHand.Reverse();
        onPlayerTurnOver();
    }

    public void onFinalMauBinh(string name)
    {
        Player finalPlayer = getPlayer(name);
        setPlayerSortState(finalPlayer, false);

        // For the own player, the hand is reordered by handResult, shrunk to the done layout, and
        // only the redo button is offered. hasSendCard is set so the countdown won't send again.
        if (finalPlayer.isMyPlayer())
        {
            hasSendCard = true;
            playerHand = MauBinh.sortHand(playerHand, handResult);
            setMyPlayerCardPosition(true);
            enableButtonsOnTurn(true);
        }
    }
    
    public void onWinMauBinh(string name, int typeCard)
    {
        onPlayerTurnOver();
        removeStateText();
        Player player = getPlayer(name);

        // typeCard is 1-based: 1 picks the first sprite.
        player.CreateCardTypeText(SpritePath.MAUBINH_THANG_TRANG[typeCard - 1]);
    }

    public void onRankMauBinh(MauBinhRankInfo info)
    {
        removeStateText(info.playerInfo);
        sortCountDownText.gameObject.SetActive(false);

        // Chi 4 and 5 don't name a group here. Every listed player's cards are revealed, from the
        // last entry to the first, and players with negative moneyEarn get the SAPCHI text for 4
        // or the lung state for 5.
        if (info.chi == 4 || info.chi == 5)
        {
            for (int i = info.playerInfo.Length - 1; i >= 0; i--)
            {
                MauBinhRankInfo.PlayerInfoMauBinh pInfo = info.playerInfo[i];
                Player player = getPlayer(pInfo.name);

                cardGroup.showAllCards(player.cardObjects);
                if (pInfo.moneyEarn < 0)
                {
                    if (info.chi == 4)
                        player.CreateCardTypeText(SpritePath.MAUBINH_SAPCHI);
                    if (info.chi == 5)
                        player.SetPlayerStateLung();
                }
            }
            return;
        }

        //+ Show chi text
        showChiText(info.chi);

        //+ Show cards in each chi
        int count = 0;
        // Seats are walked in seat order, skipping hidden seats, non-playing seats, seats missing
        // from info and seats already marked lung. count staggers other seats by 1 s each: the
        // first reveals at 0 s, the second at 1 s. The own seat doesn't advance it.
        for (var i = 0; i < players.Length; i++)
        {
            var player = players[i];
            if (!player.gameObject.activeSelf || playingName.IndexOf(player.playerInfo.nick) == -1) continue;

            MauBinhRankInfo.PlayerInfoMauBinh pInfo = null;
            for (int j = 0; j < info.playerInfo.Length; j++)
                if (player.playerInfo.nick == info.playerInfo[j].name)
                {
                    pInfo = info.playerInfo[j];
                    break;
                }
            if (pInfo == null) continue;
            if (player.isLung) continue;
            // typeCard -1 shows the whole hand blurred and sets the lung state instead of
            // revealing a group.
            if (pInfo.typeCard == -1)
            {
                cardGroup.showAllCards(player.cardObjects);
                cardGroup.BlurAllCard(player.cardObjects);
                player.SetPlayerStateLung();
            }
            else
            {
                cardGroup.showAllCards(player.cardObjects, false);
                showDownChiForPlayer(player, info.chi, pInfo.cardChi, count * 1f, pInfo.moneyEarn);

                //+ Sep by 0.05f because 1 target can only animate 1 scale and 1 move
                if(!player.isMyPlayer()) count++;
            }
        }
    }

    public void showDownChiForPlayer(Player player, int chi, int[] cardChi, float delayTime, int moneyEarn)
    {
        bool faceUp = player.isMyPlayer();
        // chi becomes a group index: chi 3 gives 0 (objects 0-2), chi 1 gives 2 (objects 8-12).
        // The own cards are found by id and shown at once. Other seats' placeholders get ids from
        // cardChi in reverse and flip after delayTime + 0.05 s per card. The label is made at the
        // middle card: j 1 of 3, or j 2 of 5.
        int chiName = getChiNameFromChiIndex(chi);
        GameObject[] cardObjs = new GameObject[chiIndexParams[chiName][1] - chiIndexParams[chiName][0]];
        player.cardObjects.CopyTo(chiIndexParams[chiName][0], cardObjs, 0, cardObjs.Length);
        int center = cardChi.Length / 2;
        for (int j = 0, jLen = cardChi.Length; j < jLen; j++)
        {
            GameObject cardObj = cardObjs[j];
            if (faceUp)
            {
                cardObj = cardGroup.GetCardObjFromCardId(cardChi[j]);
            }
            else
            {
                cardGroup.SetCardId(cardObj, cardChi[jLen - j - 1]);
            }

            cardGroup.showCardFn(cardObj);
            if (faceUp)
            {
                if (j == center) createChiCardText(player, chiName);
            }
            else
            {
                float td = delayTime + 0.05f * j;
                StartCoroutine(showDownCardChi(cardObj, j == center, td, player, chiName, cardChi, moneyEarn));
            }
        }
    }

    public IEnumerator showDownCardChi(GameObject cardObj, bool isShowCardIndex, float timeDelay, Player player, int chiIndex, int[] cardChi = null, int moneyEarn = 0)
    {
        // For other seats the label and money text appear only once the middle card has flipped.
        yield return new WaitForSeconds(timeDelay);
        cardObj.GetComponent<CommonCard>().FaceUp();
        if(isShowCardIndex) createChiCardText(player, chiIndex, cardChi, moneyEarn);
    }

    public void createChiCardText(Player player, int chiIndex, int[] cardChi = null, int moneyEarn = 0)
    {
        HandType chiHand;
        // The own group type comes from handResult at the given index. Other seats' groups are
        // evaluated from cardChi, and a nonzero moneyEarn is shown on that seat and, if the own
        // player is in the match, negated on seat 0: for example, +3 there shows -3 here.
        if (player.isMyPlayer())
        {
            chiHand = handResult.allHandRank[chiIndex];
        }
        else
        {
            chiHand = PokerXito.getCardType(new []{new Hand(gameID, cardChi)});
            if (moneyEarn != 0)
            {
                player.createMoneyText(moneyEarn, commonCasino.prefabMoneyTextEff);
                if (myPlayerInMatch)
                {
                    Player myPlayer = players[0];
                    myPlayer.createMoneyText(-moneyEarn, commonCasino.prefabMoneyTextEff);
                }
            }
        }
        float[] pos = getCardEndPosition(player, midCardIndex[chiIndex], true);
        Image text = player.CreateCardTypeText(chiHand.spritePath, Vector3.zero, 0.5f, 1.5f);
        // The label sits below the middle card, lowered by 0.7 of that card's scaled height.
        text.transform.position = new Vector3(pos[0], pos[1] - pos[2] * CONST.CARD_SIZE_HEIGHT * 0.7f * CONST.RATIO);
    }

    //=====================================
    //           PLAY GAME
    //=====================================
    public void clickXepXong(bool confirm = false)
    {
        //+ Lung -> reset and sort again
        if(binhLungText.activeSelf && !confirm)
        {
            // While binhLungText shows, a confirm dialog asks first; its callback re-enters with
            // confirm true to skip this check. Without a gameController the method returns and
            // nothing is sent.
            if (gameController != null)
                gameController.dialogManager.getDialogConfirm().OnShow("Binh đang lủng, bạn có muốn tiếp tục?",
                    delegate ()
                    {
                        clickXepXong(true);
                    });
            return;
        }

        // hasSendCard is set before sending so the countdown won't send a second time; dragging is
        // then switched off.
        hasSendCard = true;
        removeButtons();
        SendData.onFinalMauBinh(MauBinh.getDataToSend(playerHand));
        cardGroup.EnableCardEvents(playerHand, false);
    }

    public void clickXepLai()
    {
        Player myPlayer = players[0];

        // Reopens sorting: hasSendCard is cleared so the countdown may send again, the sort
        // buttons return, the sorting state shows, and cards go back to the big layout with fresh
        // drag events.
        hasSendCard = false;
        enableButtonsOnTurn(false);
        setPlayerSortState(myPlayer, true);
        setMyPlayerCardPosition(false);
        createCardEvents();
    }

    public void clickTuDongXep()
    {
        // The auto-sorted hand replaces playerHand, so the layout, labels and drag events are all
        // rebuilt from it.
        playerHand = MauBinh.autoXepBai(playerHand);
        setMyPlayerCardPosition(false);
        updateChiText();
        createCardEvents();
    }

    public void setPlayerSortState(Player player, bool isDangXep)
    {
        // Sorting clears the seat state. Done shows the MAUBINH_XEPXONG sprite without fading,
        // starting at 0.4 of the player height and tweening to 0.
        if (isDangXep)
        {
            player.SetPlayerState();
        }
        else
        {
            player.SetPlayerState(resource: SpritePath.MAUBINH_XEPXONG, fadeOut: false, 
                                        positionY: CONST.PLAYER_HEIGHT * 0.4f, tweenYTo: 0);
        }
    }

    public void onPlayerTurnOver()
    {
        removeButtons();

        //+ Set hand
        setMyPlayerCardPosition(true);
        updateChiText();
        cardGroup.EnableCardEvents(playerHand, false);

        sortCountDownText.gameObject.SetActive(false);
    }

    public void enableButtonsOnTurn(bool resort=false)
    {
        removeButtons();
        // No buttons unless a match runs and the own player is in it. resort true turns dragging
        // off and shows only the redo button; false turns dragging on and shows the finish and
        // auto buttons.
        if (!isPlaying||!myPlayerInMatch) return;

        cardGroup.EnableCardEvents(playerHand, !resort);

        if (!resort)
        {
            buttonXepXong.gameObject.SetActive(true);
            buttonTuDongXep.gameObject.SetActive(true);
        }
        else
        {
            buttonXepLai.gameObject.SetActive(true);
        }
    }
    
    public void removeButtons()
    {
        buttonXepXong.gameObject.SetActive(false);
        buttonXepLai.gameObject.SetActive(false);
        buttonTuDongXep.gameObject.SetActive(false);
    }

    public void removeStateText()
    {
        for (int i = 0; i < playingName.Count; i++)
        {
            Player player = getPlayer(playingName[i]);
            player.SetPlayerState();
        }
    }

    public void removeStateText(MauBinhRankInfo.PlayerInfoMauBinh[] playerInfo)
    {
        for (int i = 0; i < playerInfo.Length; i++)
        {
            Player player = getPlayer(playerInfo[i].name);
            // A player already marked lung with typeCard -1 keeps his state; every other listed
            // player's state is cleared.
            if (playerInfo[i].typeCard == -1 && player.isLung)
            {
                //+ Retain lung text
            }
            else
            {
                player.SetPlayerState();
            }
        }
    }
    
    //=====================================
    //            CARD EVENTS
    //=====================================
    public void onStartCreateCard() {
        createCardEvents();
        updateChiText();
        chiTextGroup.SetActive(true);
    }

    public void createCardEvents()
    {
		cardGroup.createSortAbleEvents(playerHand, updateChiText);
    }

    public void showChiText(int chi)
    {
        mauBinhChiText.gameObject.SetActive(true);
        // The sprite path is MAUBINH_CHI_TEXT followed by the chi number. It grows in height from
        // 0 over 0.2 s, holds for 3 s and fades over 0.5 s; a sequence still playing is killed
        // first so two don't overlap.
        mauBinhChiText.sprite = Resources.Load<Sprite>(SpritePath.MAUBINH_CHI_TEXT + chi);
        mauBinhChiText.transform.localScale = new Vector3(1, 0);
        mauBinhChiText.color = Color.white;

        if (chiTextTween != null && chiTextTween.IsPlaying()) chiTextTween.Kill();
        chiTextTween = DOTween.Sequence();
        chiTextTween.Append(mauBinhChiText.transform.DOScaleY(1, 0.2f));
        chiTextTween.AppendInterval(3);
        chiTextTween.Append(mauBinhChiText.DOFade(0, 0.5f));
    }

    public void updateChiText()
    {
        handResult = MauBinh.getCardType(new Hand[] { playerHand });

        //+ Update player binh lung
        binhLungText.SetActive(handResult.binhLung);

        //+ Update chiText
        for (int cIndex = 0; cIndex < handResult.allHandRank.Length; cIndex++)
        {
            HandType hand = handResult.allHandRank[cIndex];
            string handText = getChiNameFromChiIndex(cIndex) + ". " + hand.message;
            Text text = allChiText[cIndex];
            text.color = Color.white;

            bool canResort = false;
            // A group is highlighted when it is "sf" or "fk" at any index, "fh" at index 1 or
            // "trk" at index 0. A highlighted index 1 gets " chi 2" appended, and a highlighted
            // index 0 has its text replaced by a fixed string.
            switch (hand.handType)
            {
                case "sf":
                case "fk":
                    canResort = true;
                    break;
                case "fh":
                    if (cIndex == 1) canResort = true;
                    break;
                case "trk":
                    if (cIndex == 0) canResort = true;
                    break;
            }

            if (canResort)
            {
                text.color = new Color(0, 1, 180 / 255f);
                //+ Show ten chi
                if (cIndex == 1) handText += " chi 2";
                if (cIndex == 0) handText = "3. Xám chi cuối";
            }

            text.text = handText;
        }
    }

    //=====================================
    //           COUNT DOWN
    //=====================================
    public void onStartSortCountDown(int turnTimeMB)
    {
        timeStartMB = System.DateTime.Now;
        this.turnTimeMB = turnTimeMB;
        sortCountDownText.gameObject.SetActive(true);
    }

    public void updateSortCountDownText()
    {
        if (sortCountDownText.gameObject.activeSelf)
        {
            // Seconds left are turnTimeMB minus elapsed time. For turnTimeMB 60 after 58.5 s, 1.5
            // remains: the text shows 1, and since it is under 2 the arrangement is sent with
            // confirm true, skipping the lung dialog, if nothing was sent and the own player is in
            // the match. At 0 or below the text hides, which OnInfoMe reads as the end of sorting.
            float leftTime = (turnTimeMB - (float)(DateTime.Now - timeStartMB).TotalMilliseconds / 1000);
            if (leftTime > 0)
            {
                sortCountDownText.text = "Thời gian xếp: " + Mathf.FloorToInt(leftTime);
                if(leftTime < 2 && !hasSendCard && myPlayerInMatch) clickXepXong(true);
            }
            else
            {
                sortCountDownText.gameObject.SetActive(false);
            }
        }
    }
    
    //=====================================
    //           DEAL CARD
    //=====================================
    public override void DealCard()
    {
        base.DealCard();
        SetMyPlayerPosition(isStart: true, isReverseData: false);
        playerHand.Reverse();
        
        // Card i goes to every playing seat j with a delay of (i + j) * 0.05 s; with 4 seats the
        // last card leaves at 0.75 s. Only the very last card's callback starts the sort events
        // and labels.
        int defaultAllCards = playerHand.Count;
        for (int i = 0; i < defaultAllCards; i++) {
            for (int j = 0; j < playingName.Count; j++) {
                Player player = getPlayer(playingName[j]);
                bool faceUp = player.isMyPlayer();

                //+ Play start game after deal final card
                TweenCallback callback = null;
                if (i == defaultAllCards - 1 && j == playingName.Count - 1) {
                    callback = delegate ()
                    {
                        onStartCreateCard();
                    };
                }
                dealCardObj(player, faceUp, callback, playerHand[i].cardId, i, (i + j) * 0.05f);
            }
        }
        //+ Update chi, cardType
        handResult = MauBinh.getCardType(new[]{playerHand});
    }

    public void dealCardObj(Player player, bool faceUp, TweenCallback faceUpCallback, int cardId, int cardIndex, float timeDelay, bool myCardSmall=false)
    {
        float[] endPosData = getCardEndPosition(player, cardIndex, myCardSmall);
        Vector3 endPosition = new Vector3(endPosData[0], endPosData[1]);
        float scale = endPosData[2];
        cardGroup.CreateNewCard(cardIndex: cardIndex, cardNumber: 0, cardObjects: player.cardObjects,
                                cardId: cardId, faceUp: faceUp, startPosition: tableCardPosition.position,
                                endPosition: endPosition, faceUpCallback: faceUpCallback, createCoverCard: false,
                                coverCardCallback: null, cardMargin: 0, timeDelay: timeDelay, stackCard: false, 
                                scale: scale);
    }

    //+ Called in setMyPlayerPosition (Move to first player and set card position)
    public void setMyPlayerCardPosition(bool myCardSmall, TweenCallback callback=null)
    {
        Player myPlayer = players[0];
        // Only the own player's hand is relaid; a spectator's call does nothing.
        if (!myPlayerInMatch) return;
        cardGroup.SetCardsFn(playerHand, (GameObject cardObj, int cardIndex) =>
        {
            float[] endPosData = getCardEndPosition(myPlayer, cardIndex, myCardSmall);
            Vector3 endPosition = new Vector3(endPosData[0], endPosData[1]);
            float scale = endPosData[2];

            cardObj.transform.localScale = new Vector3(scale, scale);
            cardGroup.SetCardPosition(cardObj, endPosition, 0, 0, true, true, 0.1f);

        });
    }

    //+ Usage for setMyPlayerCardPosition
    public float[] getCardEndPosition(Player player, int cardIndex, bool myCardSmall)
    {
        bool isMyPlayer = player.isMyPlayer();
        Vector3 startPosition = isMyPlayer ? myPlayerCardPosition : cardPlayerPosition[player.pos];

        // Index i maps to column (i + 2) % 5 and row (i + 2) / 5. Indexes 0-2 form row 0 in
        // columns 2-4, shifted back two columns to 0-2; 3-7 form row 1 and 8-12 row 2. For
        // example, index 7 gives 9, which is column 4 of row 1. Other seats step half a small card
        // across and down and are raised one small height. The own seat steps 0.8 of a big card,
        // or 0.6 of a mySmall card, and is raised two steps. The result is x, y and scale.
        int column = (cardIndex + 2) % 5;
        int row = (cardIndex + 2) / 5;

        float scale = CARD_SIZE["small"];
        float endPosX = startPosition.x + column * CARD_SIZE["smallWidth"] / 2;
        float endPosY = startPosition.y - row * CARD_SIZE["smallHeight"] / 2 + CARD_SIZE["smallHeight"];
        if (row == 0)
        {
            endPosX -= CARD_SIZE["smallWidth"] / 2 * 2;
        }
        if (isMyPlayer)
        {
            float scaleRatio = 0.8f;
            float width = CARD_SIZE["bigWidth"];
            float height = CARD_SIZE["bigHeight"];
            scale = CARD_SIZE["big"];
            if (myCardSmall)
            {
                scaleRatio = 0.6f;
                width = CARD_SIZE["mySmallWidth"];
                height = CARD_SIZE["mySmallHeight"];
                scale = CARD_SIZE["mySmall"];
            }
            endPosX = startPosition.x + column * scaleRatio * width;
            endPosY = startPosition.y - row * scaleRatio * height + height * scaleRatio * 2;
            if (row == 0)
            {
                endPosX -= width * scaleRatio * 2;
            }
        }

        float[] data = { endPosX, endPosY, scale };
        return data;
    }

    public int getChiNameFromChiIndex(int chiIndex)
    {
        // Maps both ways: index 0 gives 3 and index 2 gives 1, and chi 3 gives group index 0.
        return 3 - chiIndex;
    }
}
