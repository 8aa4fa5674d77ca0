using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PhomController : HasMasterCasino
{
  public Button buttonDanh;
  public Button buttonAn;
  public Button buttonBoc;
  public Button buttonHa;
  public Button buttonGui;
  public Button buttonU;
  public Button buttonDoiUTron;
  public Button buttonXepBai;
  public Text drawCardNumber;
  public CommonCard drawCardButton;
  public string phomMaster;

  // Allow linging tablecard to 4 position
  Vector3[] cardTablePosition;

  // Start position to ha phom
  float haPhomStartX;
  float haPhomStartY;
  float haPhomMarginY;

  float tableCardMarginPercent = 0.35f;
  float haPhomMarginXPercent = 0.3f;
  float haPhomMarginYPercent = 0.55f;

  float cardMarginPercent = 0.95f;

  #region Client variables
  TableHand tableHand, playerWinCards;
  Dictionary<string, List<Hand>> allPhomDaHa;

  List<int> selectingCards;
  List<Button> gameButtonCommand;

  // ================ Player status =======================
  bool isHasGetCard = false; // Xac dinh xem da rut bai chua
  bool isHasDropPhom = false; // Xac dinh da ha phom chua
  bool isHasGuiCard = false; // Xac dinh da gui bai chua

  bool isWaitPerfect = false;

  int numCardDeck;
  int numCardGui;
  #endregion

  // Wait for press button
  string currentPlayerState;
  //UPDATE VARIABLE
  Player playerU;

  public override void initCasino() {
    #region SET STATIC
  #if UNITY_ANDROID
      #region MOBILE CARD SIZE
      CARD_SIZE["small"] = 0.55f;
      CARD_SIZE["take"] = 0.5f;
      CARD_SIZE["big"] = 0.7f;
      CARD_SIZE["board"] = 0.5f;
      #endregion
  #else
      #region WINDOW CARD SIZE
      CARD_SIZE["small"] = 0.45f;
      CARD_SIZE["take"] = 0.5f;
      CARD_SIZE["big"] = 0.6f;
      CARD_SIZE["board"] = 0.5f;
      #endregion
  #endif
    #endregion
    base.initCasino();
    cardTablePosition = new Vector3[] {
      tableCardPosition.position + new Vector3(0, -CARD_SIZE["boardHeight"] * 1.05f),
      tableCardPosition.position + new Vector3(CARD_SIZE["boardWidth"] * 1.05f, 0),
      tableCardPosition.position + new Vector3(0, +CARD_SIZE["boardHeight"] * 1.05f),
      tableCardPosition.position + new Vector3(-CARD_SIZE["boardWidth"] * 1.05f, 0)
    };
    haPhomStartX = -CONST.PLAYER_WIDTH / 2 * CONST.RATIO + CARD_SIZE["takeWidth"] / 2;
    haPhomStartY = CARD_SIZE["takeHeight"] * 0.3f;
    haPhomMarginY = -CARD_SIZE["takeHeight"] * haPhomMarginYPercent;
    cardMargin = cardMarginPercent * CARD_SIZE["bigWidth"];
    gameButtonCommand = new List<Button>() { buttonDanh, buttonAn, buttonBoc, buttonHa, buttonGui, buttonU, buttonDoiUTron, buttonXepBai };
    drawCardButton.SetScale(CARD_SIZE["board"]);
    updateCardNumber();
    removeButtons();
    cardGroup.CreateCardEventFunction(drawCardButton.gameObject, (cardGameObj, index) => {
        if(buttonBoc.gameObject.activeSelf)
          clickOnButton("CMD_GET_CARD");
    });
  }

  public override void onJoinTableSuccess(string master) {
    base.onJoinTableSuccess(master);
    if(tableInfo.numberPlayer == 2) {
      cardTablePosition[1] = cardTablePosition[2];
    }
    tableHand = new TableHand(gameID, tableInfo.numberPlayer);
    playerWinCards = new TableHand(gameID, tableInfo.numberPlayer);
    allPhomDaHa = new Dictionary<string, List<Hand>>();
    selectingCards = new List<int>();
  }

  public void resetPlayerState() {
    isHasGetCard = false;
    isHasDropPhom = false;
    isHasGuiCard = false;
    isWaitPerfect = false;
  }

  public override void InitNewGame() {
    base.InitNewGame();
    resetPlayerState();
    isHasGetCard = true;
    numCardGui = 0;
    numCardDeck = playingName.Count * 4 - 1; // Khi dau game thi so bai tren ban = Nguoi choi * 4 - 1
    updateCardNumber();
    tableHand.reset();
    playerWinCards.reset();
    allPhomDaHa.Clear();
    currentPlayerState = "CMD_FIRE_CARD";
    selectingCards.Clear();
    playerU = null;
  }

  public void updateCardNumber() {
    if(!isPlaying || numCardDeck <= 0) {
      drawCardButton.gameObject.SetActive(false);
      drawCardNumber.gameObject.SetActive(false);
      return;
    }
    drawCardButton.gameObject.SetActive(true);
    drawCardNumber.gameObject.SetActive(true);
    drawCardNumber.text = "" + numCardDeck;
  }


  #region Start game
  public override void AllCardFinish(string nick, int[] card) { // The cards show bellow
    base.AllCardFinish(nick, card);
  }

  public override void DealCard() { // Team take cards
    sortPlayerHand(true);
    base.DealCard();
    createCardEvents();
  }
  public override void startTableOk(int[] cardHand, Message msg, string[] nickPlay) { // For the starter, this will be call
    phomMaster = msg.reader().ReadUTF();
    base.startTableOk(cardHand, msg, nickPlay);
    enableButtonsOnTurn();
  }
  #endregion

  public void updatePlayerInfo(string name, PlayerInfoTable info) {
    Player player = getPlayer(name);
    tableHand[player.pos].addCards(info.rubbishCard);
    setTableCardPosition(player, new List<GameObject>());
    checkHaPhom(player, info.phomPlayer, true, new List<GameObject>());
    playerWinCards[player.pos].addCards(info.winCards);
    setWinCardPosition(player, new List<GameObject>());
  }

  public override void InfoCardPlayerInTbl(OnInfoPlayer data) {
    base.InfoCardPlayerInTbl(data);
    for(int i = 0; i < data.playerInfo.Length; i++) {
      updatePlayerInfo(data.playerInfo[i].name, data.playerInfo[i]);
    }
    numCardDeck = data.numCardDeck;
    updateCardNumber();
  }

  public override void OnInfoMe(OnInfoMe data) {
    base.OnInfoMe(data);
    Player player = players[0];
    updatePlayerInfo(player.playerInfo.nick, data);
    isHasGetCard = data.hasGetCard;
    isHasDropPhom = data.isDrop;
    isHasGuiCard = data.isGui;
    numCardGui = data.numCardDaGui;
    sortPlayerHand(true);
    createCardEvents();
    updateCardNumber();
    enableButtonsOnTurn();
  }

  public override void setTurnToPlayer(string nick, int time, int moneyCuoc) {
    base.setTurnToPlayer(nick, time, moneyCuoc);
    enableButtonsOnTurn();
  }

  public override void OnFinishGame(PlayerInfoOver[] playerInfo, Message message) { // Finish game
    base.OnFinishGame(playerInfo, message);
    updateCardNumber();
    enableButtonsOnTurn();
    if(playerU != null) {// IF player U
      createWinTypeText(playerU, SpritePath.RANK_U);
    } else {
      for(int i = 0; i < playerInfo.Length; i++) {
        PlayerInfoOver data = playerInfo[i];
        Player player = getPlayer(data.name);
        if(data.rank == 1) {
          createWinTypeText(player, SpritePath.RANK_THANG);
        } else if(!allPhomDaHa.ContainsKey(data.name) || allPhomDaHa[data.name].Count == 0) {
          createWinTypeText(player, SpritePath.RANK_MOM);
        }
      }
    }
  }
  #region Action on playing
  public void onDropPhomSuccess(string nick, int[][] arrayPhom) {
    isHasDropPhom = true;
    checkHaPhom(getPlayer(nick), arrayPhom, true);
    enableButtonsOnTurn();
  }

  public void onEatCardSuccess(string eater, string eatenFrom, int card) {
    Player toP = getPlayer(eater);
    Player fromP = getPlayer(eatenFrom);
    bool isPlayerMe = toP.isMyPlayer();
    isHasGetCard = true;
    Hand playerWinHand = playerWinCards[toP.pos];
    GameObject cardObj = cardGroup.GetCardObjFromCardId(card);
    toP.cardObjects.Add(cardObj);
    Card cardToEat = tableHand.getCard(card);
    playerWinHand.addCard(cardToEat);
    setWinCardPosition(toP);
    // Add to playerHand
    if(isPlayerMe) {
      playerHand.addCard(cardToEat);
      createCardEvents();
      sortPlayerHand(true);
    }
    tableHand.removeCard(card);
    setTableCardPosition(fromP);
    enableButtonsOnTurn();
  }

  public void onBalanceCard(string from, string to, int card) {
    Player fromP = getPlayer(from);
    Player toP = getPlayer(to);
    Card newCard = tableHand.getCard(card);
    tableHand.removeCard(card);
    tableHand[toP.pos].addCard(newCard);
    setTableCardPosition(fromP);
    setTableCardPosition(toP);
  }

  public override void onFireCard(string nick, string turnName, int[] card) {
    base.onFireCard(nick, turnName, card);
    Player player = getPlayer(nick);
    resetPlayerState();
    // Add cardObject
    Hand tableCardHand = tableHand[player.pos];
    if(player.isMyPlayer()) {
      Card firedCard = playerHand.getCard(card[0]);
      playerHand.removeCard(firedCard);
      cardGroup.EnableCardEvents(new Hand(gameID, firedCard.cardId), false);
      tableCardHand.addCard(firedCard);
      setPlayerCardPosition();
    } else {
      tableCardHand.addCard(card[0]);
    }
    setTableCardPosition(player);
    setTurn(turnName);
  }

  public void onAttachCard(InfoCardGui[] infoCardGui) { // khi nguoi choi gui bai
    if(currentPlayer == null) { return; } // ignore when replay message game
    Player player = currentPlayer; // Save local variable cause of async
    bool isPlayerMe = player.isMyPlayer();
    isHasGuiCard = true;
    for(int i = 0; i < infoCardGui.Length; i++) {
      InfoCardGui data = infoCardGui[i];
      if(allPhomDaHa.ContainsKey(data.guiToi)) {
        Hand hand = allPhomDaHa[data.guiToi][data.phomIndex];
        if(hand == null) { continue; }
        hand.addCard(data.card);
        hand.sortByValue();
        if(isPlayerMe) {
          playerHand.removeCard(data.card);
        }
      }
    }
    allPlayerHaPhom(player.cardObjects);
    if(isPlayerMe) {
      sortPlayerHand(true);
      numCardGui += infoCardGui.Length;
    }
    enableButtonsOnTurn();
  }

  public void onGetCardNoc(string nick, int card) { // Get it on noc or draw it !
    Player player = getPlayer(nick);
    bool isPlayerMe = player.isMyPlayer();
    isHasGetCard = true;
    if(isPlayerMe && card != 99) { playerHand.addCard(card); }
    // Create new with draw card
    cardGroup.CreateNewCard(player.cardObjects.Count, 0, player.cardObjects, (isPlayerMe ? card : 0), isPlayerMe,	// unknow card id, player index, self card, doi thu thi de 0 thi duoc :))
      tableCardPosition.position, cardTransform[player.pos].position, null, false, null,
      cardMargin, 0, true, (isPlayerMe ? CARD_SIZE["big"] : CARD_SIZE["small"]), 0);
    if(isPlayerMe) {
      unselectAllCards();
      createCardEvents();
    }
    numCardDeck--;
    updateCardNumber();
    enableButtonsOnTurn();
  }

  public void onPlayerBaoU(int type, string nick) {
    playerU = getPlayer(nick);
  }

  #region Card action failed
  public void dropPhomFailed(string reason) {
    if(gameController != null)
    gameController.dialogManager.getToast().OnShow(reason);
    enableButtonsOnTurn();
  }
  public override void onFireCardFail() {
    base.onFireCardFail();
    enableButtonsOnTurn();
  }

  public void onEatCardFail(string mess) {
    if(gameController != null)
    gameController.dialogManager.getToast().OnShow(mess);
    enableButtonsOnTurn();
  }

  public void onAttachCardFailed(string reason) {
    if(gameController != null)
    gameController.dialogManager.getToast().OnShow(reason);
    enableButtonsOnTurn();
  }
  #endregion

  #endregion
  public override void clickOnButton(string button) {
    base.clickOnButton(button);
    switch(button) {
      case "CMD_EAT_CARD": SendData.onGetCardFromPlayer(); break;
      case "CMD_GET_CARD": SendData.onGetCardNoc(); break;
      case "CMD_U": SendData.baoU(); break;
      case "CMD_FIRE_CARD":
        if(selectingCards.Count != 1) { return; }
        SendData.onFireCard(selectingCards[0]);
        break;
      case "CMD_DROP_PHOM":
        int[] dropCards = new int[selectingCards.Count];
        selectingCards.CopyTo(dropCards);
        SendData.onHaPhom(dropCards);
        break;
      case "CMD_GUI_CARD":
        int[] guiCards = new int[selectingCards.Count];
        selectingCards.CopyTo(guiCards);
        SendData.guiBai(guiCards);
        break;
      case "sort":
        sortPlayerHand(false);
        return;
      case "wait_perfect":
        isWaitPerfect = true;
        enableButtonsOnTurn();
        return;
    }
    removeButtons();
  }

  public void removeButtons() {
    for(int i = 0; i < gameButtonCommand.Count; i++) {
      gameButtonCommand[i].gameObject.SetActive(false);
    }
  }
  public void enableButtonsOnTurn() {
    removeButtons();
    if(!myPlayerInMatch) { return; }
    buttonXepBai.gameObject.SetActive(true);
    if(!CheckIsCurrentTurn()) { return; }
    // Nếu đã gửi bài
    if(isHasGuiCard) {
      currentPlayerState = "CMD_FIRE_CARD";
      buttonDanh.gameObject.SetActive(true);
      // Nếu đã hạ phom
    } else if(isHasDropPhom) {
      currentPlayerState = "CMD_FIRE_CARD";
      buttonDanh.gameObject.SetActive(true);
      // check bai tren tay (toi)
      if(TaLa.checkAbleToSend(playerHand, allPhomDaHa)) {
        Dictionary<int, string[]> sendCards = TaLa.sendCard(playerHand, allPhomDaHa);
        int[] sendCardsA = new int[sendCards.Count];
        sendCards.Keys.CopyTo(sendCardsA, 0);
        unselectAllCards();
        selectAllCards(sendCardsA);
        currentPlayerState = "CMD_GUI_CARD";
        buttonGui.gameObject.SetActive(true);
      }
      // IF has rut
    } else if(isHasGetCard) {
      // IF ha phom duoc on hand (nguoi cung chua ha phom)
      bool isHaPhomAble = tableHand.getNumCard() >= 3 * playingName.Count;
      TaLa.MatchResult match = TaLa.getAvailableMatch(playerHand, getMyPlayerWinCards());
      if(!isWaitPerfect && match.isPerfectWin) {
        if(match.resultPerfectValue == 0 && numCardGui == 0) {
          clickOnButton("CMD_U");
        } else if(numCardGui != 0) {
          clickOnButton("CMD_U");
        } else if(getMyPlayerWinCards().Count == 3) {
          clickOnButton("CMD_U");
        } else if(isHaPhomAble) {
          clickOnButton("CMD_U");
        } else {
          currentPlayerState = "CMD_U";
          buttonU.gameObject.SetActive(true);
          buttonDoiUTron.gameObject.SetActive(true);
        }
      } else if(isHaPhomAble) {
        Hand dropCards = new Hand(gameID);
        for(int i = 0; i < match.resultMatchs.Count; i++) {
          dropCards.addCards(match.resultMatchs[i]);
        }
        unselectAllCards();
        if(dropCards.Count == 0) {
          clickOnButton("CMD_DROP_PHOM");
          return;
        }
        selectAllCards(dropCards.toCardIdArray());
        currentPlayerState = "CMD_DROP_PHOM";
        buttonHa.gameObject.SetActive(true);
      } else {
        currentPlayerState = "CMD_FIRE_CARD";
        buttonDanh.gameObject.SetActive(true);
      }
      // nếu chưa rút bài
    } else {
      currentPlayerState = "CMD_GET_CARD";
      buttonBoc.gameObject.SetActive(true);
      Player lastPlayer = getPrevPlayer(players[0]);
      if(lastPlayer != null && tableHand[lastPlayer.pos].Count != 0) {
        Card topCard = tableHand[lastPlayer.pos].getLastCard();
        if(topCard != null) {
          Hand takeable = TaLa.getTakableCard(topCard, playerHand, getMyPlayerWinCards());
          if(takeable != null) {
            currentPlayerState = "CMD_EAT_CARD";
            buttonAn.gameObject.SetActive(true);
            unselectAllCards();
            takeable.removeCard(topCard.cardId);
            selectAllCards(takeable.toCardIdArray());
          }
        }
      }
    }
  }

  public void checkHaPhom(Player player, Array cardData, bool isDrop, List<GameObject> cardObjects = null) {
    string nick = player.playerInfo.nick;
    bool isPlayerMe = player.isMyPlayer();
    Hand winHand = playerWinCards[player.pos];
    List<Hand> matchCards = new List<Hand>();
    if(isDrop) {
      int[][] dropCards = new int[cardData.Length][];
      cardData.CopyTo(dropCards, 0);
      for(int i = 0; i < cardData.Length; i++) {
        Hand match = TaLa.getFreePossibleMatch(null, new Hand(gameID, dropCards[i]),
          new List<int>(), null);
        if(match != null) {
          matchCards.Add(match);
        }
      }
    } else {
      int[] rubbishCardIds = new int[cardData.Length];
      cardData.CopyTo(rubbishCardIds, 0);
      TaLa.MatchResult match = TaLa.getAvailableMatch(new Hand(gameID, rubbishCardIds), winHand.toListIntArray());
      cardData = match.resultTrashHand.toCardIdArray();
      matchCards = match.resultMatchs;
    }
    for(int i = 0; i < matchCards.Count; i++) { // add phom to allphomdaha
      Hand match = matchCards[i];
      // Val len phom
      if(isPlayerMe) {
        playerHand.removeCards(match);
      }
      if(!allPhomDaHa.ContainsKey(nick)) {
        allPhomDaHa[nick] = new List<Hand>();
      }
      allPhomDaHa[nick].Add(match);
    }
    winHand.removeAll();
    playerHaPhom(player, cardObjects);
    if(isPlayerMe) {
      sortPlayerHand(true);
    }
  }

  public void allPlayerHaPhom(List<GameObject> cardObjects = null) {
    for(int i = 0; i < playingName.Count; i++) {
      Player player = getPlayer(playingName[i]);
      playerHaPhom(player, cardObjects);
    }
  }

  public void playerHaPhom(Player player, List<GameObject> cardObjects = null) {
    string nick = player.playerInfo.nick;
    if(!allPhomDaHa.ContainsKey(nick)) { return; }
    List<Hand> allPhom = allPhomDaHa[nick];
    for(int i = 0; i < allPhom.Count; i++) {
      Hand phom = allPhom[i];
      cardGroup.UpdateTableCard(phom.toCardIdArray(), cardObjects != null ? cardObjects : player.cardObjects, Vector2.zero,
        new Vector3(player.transform.position.x + haPhomStartX,
        player.transform.position.y + haPhomStartY + i * haPhomMarginY),
        CARD_SIZE["take"], 0, haPhomMarginXPercent);
    }
  }

  public void sortPlayerHand(bool force = true) {
    if(!myPlayerInMatch) { return; }
    if(!force) {
      if(currentPlayerState == "CMD_EAT_CARD" || currentPlayerState == "CMD_DROP_PHOM") { return; }
    }
    playerHand = TaLa.sortPlayerHand(playerHand, getMyPlayerWinCards());
    setPlayerCardPosition();
  }

  public List<int> getMyPlayerWinCards() {
    if(!myPlayerInMatch) { return null; }
    return playerWinCards[0].toListIntArray();
  }

  public void setWinCardPosition(Player player, List<GameObject> cardObjects = null) {
    bool isPlayerMe = player.isMyPlayer();
    string nick = player.playerInfo.nick;
    int currentPhom = 0;
    if(allPhomDaHa.ContainsKey(nick)) {
      List<Hand> phomList = allPhomDaHa[nick];
      currentPhom = phomList.Count;
    }
    for(int i = 0; i < playerWinCards[player.pos].Count; i++) {
      Card cardWin = playerWinCards[player.pos][i];
      float size = isPlayerMe ? CARD_SIZE["big"] : CARD_SIZE["take"];
      cardGroup.UpdateTableCard(new int[] { cardWin.cardId }, cardObjects != null ? cardObjects : player.cardObjects, Vector2.zero,
         new Vector3(player.transform.position.x + haPhomStartX,
        player.transform.position.y + haPhomStartY + (i + currentPhom) * haPhomMarginY),
        size, 0, haPhomMarginYPercent);
      GameObject cardObj = cardGroup.GetCardObjFromCardId(cardWin.cardId);
      if(cardObj != null) {
        if(isPlayerMe) {
          cardObj.GetComponent<CommonCard>().SetCardSelect();
        }
        if(isPlayerMe && cardObjects == null) {
          player.cardObjects.Add(cardObj);
        }
      }
    }
  }
  public void setTableCardPosition(Player player, List<GameObject> cardObjects = null) {
    int pos = player.pos;
    Hand tableCardHand = tableHand[pos];
    int[] tableCardIds = tableCardHand.toCardIdArray();
    Vector3 basePos = cardTablePosition[pos];
    Vector3 position = new Vector3(basePos.x, basePos.y);
    float distance = 6969696969696;
    float margin = tableCardMarginPercent;
    if(pos == playerRightIndex || pos == 3) {// with right position
      distance = 0;
    }
    if(pos == 3) {// With 4 player
      position.x -= margin
        * (tableCardIds.Length - 1)
        * CARD_SIZE["boardWidth"];
    }
    cardGroup.UpdateTableCard(tableCardIds,
      cardObjects != null ? cardObjects : player.cardObjects,
      tableCardPosition.position, position,
      0, 0, margin, distance, 0);
    if(tableCardIds.Length != 0) {
      cardGroup.BlurAllCard(tableCardHand);
      cardGroup.GetCardObjFromCardId(tableCardHand[tableCardHand.Count - 1])
        .GetComponent<CommonCard>().HideBlur();
    }
  }

  public void setPlayerCardPosition() {
    unselectAllCards();
    cardGroup.SetCardArrayPosition(playerHand, cardTransform[0].position, cardMargin, null);
  }

  public void selectAllCards(int[] cardId) {
    cardGroup.SelectCardsArr(new Hand(gameID, cardId), 30f);
    selectingCards.Clear();
    selectingCards.AddRange(cardId);
  }

  public void unselectAllCards() {
    cardGroup.UnselectCardsArr(new Hand(gameID, selectingCards), 30f);
    selectingCards.Clear();
  }

  public void createCardEvents() {
    cardGroup.CreateCardEvents(playerHand, (cardGameObj, index) => {
      CommonCard card = cardGameObj.GetComponent<CommonCard>();
      bool isSelected = card.selected;
      Debug.Log("CLICKED ON CARD: " + card.name + " --- " + card.cardToggling + " --- " + isSelected);
      if(card.cardToggling) { return; }
      if(currentPlayerState == "CMD_EAT_CARD") { return; }
      int cardId = card.cardId;
      int selectedIndex = selectingCards.IndexOf(cardId);
      switch(currentPlayerState) {
        case "CMD_DROP_PHOM":
        case "CMD_GUI_CARD":
        case "CMD_U":
          if(selectedIndex == -1) {
            cardGroup.SelectCard(cardGameObj, 30f);
            selectingCards.Add(cardId);
          } else {
            cardGroup.UnselectCard(cardGameObj, 30f);
            selectingCards.Remove(cardId);
          }
          break;
        default:
          unselectAllCards();
          if(selectedIndex == -1) {
            cardGroup.SelectCard(cardGameObj, 30f);
            selectingCards.Add(cardId);
          }
          break;
      }
    });
  }

}
