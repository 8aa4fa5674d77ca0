/*
 * Runs a shared betting-table screen whose behaviour is chosen by gameID and the flags
 * gameHaveRaiseButton and gameIsBaCay. initCasino must run first, because it fills the seat, card
 * and chip position tables, buttonList and allRaiseCommand. Server events (join, start, table
 * info, bets, follows, skips, finish) then update moneyInPot, push chips through chipGroup and lay
 * out cards through getCardListGroupUse. The four bet buttons have two modes. Outside the local
 * player's turn a click only preselects a command in selectingButton; when setTurnToPlayer hands
 * the turn to the local player, that choice is turned into a real clickOnButton call.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HasBuyInCasino : CasinoController
{
	/// <summary>
	/// Pairs a command key with two labels: text is shown during the local player's turn and
	/// textBeforeTurn while preselecting. The button field is attached in initCasino.
	/// </summary>
	public class ButtonData
	{
		public string text;

		public string textBeforeTurn;

		public string command;

		public Button button;

		public ButtonData(string text, string textBeforeTurn, string command)
		{
			this.text = text;
			this.textBeforeTurn = textBeforeTurn;
			this.command = command;
		}
	}

	/// <summary>
	/// Needs at least four entries, matched by index in initCasino to fold, check, call and raise.
	/// </summary>
	public Button[] raiseButtons;

	public Button buttonRutTien;

	/// <summary>
	/// True only when gameID is 8, 5, 2 or 7. It gates the bet buttons, the withdraw button and the
	/// per-player chip pushes in updatePlayerInfo.
	/// </summary>
	public bool gameHaveRaiseButton;

	public bool gameIsBaCay;

	public ChipGroup chipGroup;

	public Transform dealerPosition;

	public SliderRaise sliderRaise;

	/// <summary>
	/// Indexed by card index in DealCard; when not empty it must have an entry for every dealt
	/// card.
	/// </summary>
	public int[] myPlayerCardAngle;

	public int[] otherPlayerCardAngle;

	public Vector3[] cardPlayerPosition;

	public Vector3[] chipPlayerPosition;

	public Vector3 myPlayerCardPosition;

	public float showDownMargin;

	public float showDownStartX;

	public float myCardMargin;

	public bool alignCenter;

	/// <summary>
	/// Running pot total. It is reset by InitNewGame and startTableOk, rebuilt by
	/// InfoCardPlayerInTbl and OnInfoMe, raised by onHaveNickTheo, overwritten by onNickCuoc and
	/// shown at OnFinishGame.
	/// </summary>
	public int moneyInPot;

	public Dictionary<string, ButtonData> buttonList = new Dictionary<string, ButtonData>();

	/// <summary>
	/// Command preselected while it is not the local player's turn, or null; at most one at a time.
	/// </summary>
	private string selectingButton;

	private Color blurButtonColor = new Color(1f, 1f, 1f, 0.4f);

	/// <summary>
	/// Snapshot of buttonList's keys, used to filter clicks in clickOnButton and to show, hide or
	/// enable all four buttons together.
	/// </summary>
	private string[] allRaiseCommand;

	public override void initCasino()
	{
		if (testNumberPlayer == 0)
		{
			testNumberPlayer = 9;
		}
		base.initCasino();
		// After base init the code below reads players[0] to players[8], so base.initCasino must
		// leave nine seats.
		gameHaveRaiseButton = new List<int>(new int[4] { 8, 5, 2, 7 }).IndexOf(gameID) != -1;
		gameIsBaCay = gameID == 4;
		// Each seat's card anchor sits to the right of the seat by 0.2 of the player width, scaled
		// by CONST.RATIO.
		cardPlayerPosition = new Vector3[9]
		{
			players[0].transform.position + new Vector3(CONST.PLAYER_WIDTH * 0.2f * CONST.RATIO, 0f, 0f),
			players[1].transform.position + new Vector3(CONST.PLAYER_WIDTH * 0.2f * CONST.RATIO, 0f, 0f),
			players[2].transform.position + new Vector3(CONST.PLAYER_WIDTH * 0.2f * CONST.RATIO, 0f, 0f),
			players[3].transform.position + new Vector3(CONST.PLAYER_WIDTH * 0.2f * CONST.RATIO, 0f, 0f),
			players[4].transform.position + new Vector3(CONST.PLAYER_WIDTH * 0.2f * CONST.RATIO, 0f, 0f),
			players[5].transform.position + new Vector3(CONST.PLAYER_WIDTH * 0.2f * CONST.RATIO, 0f, 0f),
			players[6].transform.position + new Vector3(CONST.PLAYER_WIDTH * 0.2f * CONST.RATIO, 0f, 0f),
			players[7].transform.position + new Vector3(CONST.PLAYER_WIDTH * 0.2f * CONST.RATIO, 0f, 0f),
			players[8].transform.position + new Vector3(CONST.PLAYER_WIDTH * 0.2f * CONST.RATIO, 0f, 0f)
		};
		// Chip offsets are set per seat: seats 0 to 2, 7 and 8 put chips above the seat and seats
		// 3 to 6 below it. The x offsets are mirrored between seats 1–3 and 8–6.
		chipPlayerPosition = new Vector3[9]
		{
			players[0].transform.position + new Vector3(0f, CONST.PLAYER_HEIGHT * 0.85f * CONST.RATIO),
			players[1].transform.position + new Vector3((0f - CONST.PLAYER_WIDTH) * 0.2f * CONST.RATIO, CONST.PLAYER_HEIGHT * 0.7f * CONST.RATIO),
			players[2].transform.position + new Vector3((0f - CONST.PLAYER_WIDTH) * 0.8f * CONST.RATIO, CONST.PLAYER_HEIGHT * 0.52f * CONST.RATIO),
			players[3].transform.position + new Vector3((0f - CONST.PLAYER_WIDTH) * 1.02f * CONST.RATIO, (0f - CONST.PLAYER_HEIGHT) * 0.13f * CONST.RATIO),
			players[4].transform.position + new Vector3(0f, (0f - CONST.PLAYER_HEIGHT) * 0.8f * CONST.RATIO),
			players[5].transform.position + new Vector3(0f, (0f - CONST.PLAYER_HEIGHT) * 0.8f * CONST.RATIO),
			players[6].transform.position + new Vector3(CONST.PLAYER_WIDTH * 1.02f * CONST.RATIO, (0f - CONST.PLAYER_HEIGHT) * 0.13f * CONST.RATIO),
			players[7].transform.position + new Vector3(CONST.PLAYER_WIDTH * 0.8f * CONST.RATIO, CONST.PLAYER_HEIGHT * 0.52f * CONST.RATIO),
			players[8].transform.position + new Vector3(CONST.PLAYER_WIDTH * 0.2f * CONST.RATIO, CONST.PLAYER_HEIGHT * 0.7f * CONST.RATIO)
		};
		// The before-turn labels match how setTurnToPlayer resolves a preselection: check turns
		// into fold when a bet is pending, and raise is sent as call.
		ButtonData[] buttons = new ButtonData[4]
		{
			new ButtonData(STATIC_TEXT.TXT_FOLD, STATIC_TEXT.TXT_FOLD, "fold"),
			new ButtonData(STATIC_TEXT.TXT_CHECK, STATIC_TEXT.TXT_CHECK_FOLD, "check"),
			new ButtonData(STATIC_TEXT.TXT_CALL, STATIC_TEXT.TXT_CALL, "call"),
			new ButtonData(STATIC_TEXT.TXT_RAISE, STATIC_TEXT.TXT_CALL_ANY, "raise")
		};
		for (int i = 0; i < buttons.Length; i++)
		{
			ButtonData buttonData = buttons[i];
			buttonData.button = raiseButtons[i];
			buttonData.button.GetComponentInChildren<Text>(true).text = buttonData.text;
			// Dictionary.Add throws on a duplicate key, so initCasino can run only once per
			// instance.
			buttonList.Add(buttonData.command, buttonData);
		}
		allRaiseCommand = new string[buttonList.Keys.Count];
		buttonList.Keys.CopyTo(allRaiseCommand, 0);
		buttonRutTien.onClick.AddListener(delegate
		{
			clickRutTien();
		});
		// Starts outside a game. For raise-button games this shows the withdraw button and hides
		// the bet buttons; the raise slider is also hidden.
		enableButtonsInGame(false);
		toggleScroll(false);
	}

	public override void OnJoinTableSuccess(TableInfo info)
	{
		// The five-seat layout reuses seats 2, 4, 5 and 7 of the nine-seat layout. The copies must
		// run in this ascending order: 2→1 reads seat 2 before 4→2 overwrites it. Reversed, seat 1
		// would get seat 4's position.
		if (info.numberPlayer == 5)
		{
			CopyPosition(2, 1);
			CopyPosition(4, 2);
			CopyPosition(5, 3);
			CopyPosition(7, 4);
			Player[] keptPlayers = new Player[5];
			for (int i = 0; i < 5; i++)
			{
				keptPlayers[i] = players[i];
			}
			for (int j = 5; j < players.Length; j++)
			{
				Destroy(players[j].gameObject);
			}
			players = keptPlayers;
		}
		// Runs after trimming so the base class and chipGroup.Init see the five-element players
		// array.
		base.OnJoinTableSuccess(info);
		chipGroup.Init(this);
	}

	/// <summary>
	/// Copies the seat transform position, chip anchor and card anchor from one index to another;
	/// the source seat keeps its own values.
	/// </summary>
	public void CopyPosition(int from, int to)
	{
		players[to].transform.position = players[from].transform.position;
		chipPlayerPosition[to] = chipPlayerPosition[from];
		cardPlayerPosition[to] = cardPlayerPosition[from];
	}

	public override void runUpdate()
	{
		base.runUpdate();
	}

	public override void InitNewGame()
	{
		base.InitNewGame();
		// Only raise-button games reset the pot and show the bet buttons when a new game starts.
		if (gameHaveRaiseButton)
		{
			moneyInPot = 0;
			toggleScroll(false);
			enableButtonsInGame(true);
		}
	}

	public override void startTableOk(int[] cardHand, Message msg, string[] nickPlay)
	{
		base.startTableOk(cardHand, msg, nickPlay);
		moneyInPot = 0;
		// For gameID 5, 2 and 7 every playing player antes tableInfo.moneyTable. For example,
		// three players at 100 give one 100 chip push per seat and moneyInPot 300.
		if (new List<int>(new int[3] { 5, 2, 7 }).IndexOf(gameID) != -1)
		{
			for (int i = 0; i < playingName.Count; i++)
			{
				Player player = getPlayer(playingName[i]);
				chipGroup.pushChip(player.pos, tableInfo.moneyTable);
				moneyInPot += tableInfo.moneyTable;
			}
		}
	}

	public override void OnClearBoardSuccess()
	{
		base.OnClearBoardSuccess();
		// Chips stay on the table only while a gameIsBaCay game is still playing.
		if (!gameIsBaCay || !isPlaying)
		{
			chipGroup.Clear();
		}
	}

	/// <summary>
	/// true opens the slider and relabels raise as TXT_DONGY; false restores TXT_RAISE and hides
	/// the slider. When the maximum raise is 0, opening does nothing and the button keeps its
	/// label.
	/// </summary>
	public void toggleScroll(bool toggle)
	{
		ButtonData buttonData = buttonList["raise"];
		if (toggle)
		{
			int maxRaiseValue = getMaxRaiseValue();
			if (maxRaiseValue == 0)
			{
				return;
			}
			buttonData.button.GetComponentInChildren<Text>(true).text = STATIC_TEXT.TXT_DONGY;
			sliderRaise.gameObject.SetActive(true);
			// The lower bound is twice moneyTable plus seat 0's current bet; moneyTable 100 with
			// 50 already bet gives 250.
			sliderRaise.slider.minValue = tableInfo.moneyTable * 2 + chipGroup.getCurrentBetMoney(0);
			sliderRaise.slider.maxValue = maxRaiseValue;
		}
		else
		{
			buttonData.button.GetComponentInChildren<Text>(true).text = STATIC_TEXT.TXT_RAISE;
			sliderRaise.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Returns 0 when the local player is not in the match or nobody is playing. First it refreshes
	/// currentRoundMoney (folowMoney plus chips in front) for every playing player.
	/// </summary>
	public int getMaxRaiseValue()
	{
		if (!myPlayerInMatch)
		{
			return 0;
		}
		Player player = players[0];
		if (playingName.Count == 0)
		{
			return 0;
		}
		List<Player> list = new List<Player>();
		for (int i = 0; i < playingName.Count; i++)
		{
			Player playingPlayer = getPlayer(playingName[i]);
			int chipValueFromIndex = chipGroup.getChipValueFromIndex(playingPlayer.pos);
			playingPlayer.currentRoundMoney = playingPlayer.playerInfo.folowMoney + chipValueFromIndex;
			list.Add(playingPlayer);
		}
		// Non-folded players sort first, ordered by currentRoundMoney descending; two folded
		// players compare equal.
		list.Sort((Player a, Player b) => (!a.isFold && !b.isFold) ? (b.currentRoundMoney - a.currentRoundMoney) : (Convert.ToInt32(a.isFold) - Convert.ToInt32(b.isFold)));
		// If someone else leads, the cap is the local player's whole folowMoney. If the local
		// player leads, the cap is the second-highest total minus the local chips already out. For
		// example, 1200 against 800 with 200 out gives 600.
		if (!list[0].isMyPlayer())
		{
			return player.playerInfo.folowMoney;
		}
		return list[1].currentRoundMoney - chipGroup.getChipValueFromIndex(player.pos);
	}

	/// <summary>
	/// For raise-button games this marks a skip as fold and pushes moneyCuoc as chips. When both
	/// cards and rubbishCard are present, cardNumber becomes cards.Length + 1 capped at 5, so 3
	/// cards give 4 and 5 cards give 5.
	/// </summary>
	public void updatePlayerInfo(string name, PlayerInfoTable info)
	{
		Player player = getPlayer(name);
		if (gameHaveRaiseButton)
		{
			if (info.isSkip)
			{
				player.SetPlayerStateFold();
			}
			chipGroup.pushChip(player.pos, info.moneyCuoc);
			if (info.cards != null && info.rubbishCard != null)
			{
				player.cardNumber = Mathf.Min(info.cards.Length + 1, 5);
			}
		}
		// For gameIsBaCay a chip value of -1 means nothing to push.
		if (!gameIsBaCay || info.chip == -1)
		{
			return;
		}
		chipGroup.pushChip(player.pos, info.chip);
	}

	public override void InfoCardPlayerInTbl(OnInfoPlayer data)
	{
		// Rebuilds the table from a snapshot. InitNewGame runs first so earlier pot and button
		// state is reset before each player's chips are pushed again.
		base.InfoCardPlayerInTbl(data);
		InitNewGame();
		for (int i = 0; i < data.playerInfo.Length; i++)
		{
			PlayerInfoTable p = data.playerInfo[i];
			updatePlayerInfo(p.name, p);
		}
		// The pot is the sum of all potData entries and is 0 when potData is null.
		moneyInPot = 0;
		if (data.potData != null)
		{
			for (int j = 0; j < data.potData.Length; j++)
			{
				moneyInPot += data.potData[j].money;
			}
		}
		chipGroup.setPotValue(moneyInPot);
		for (int k = 0; k < data.playerInfo.Length; k++)
		{
			Player player = getPlayer(data.playerInfo[k].name);
			if (player.isMyPlayer()) continue; // my hand comes with onInfoMe
			float scale = 1f;
			if (gameID == 7)
			{
				player.cardNumber = data.playerInfo[k].cardNumber;
			}
			int[] cards = data.playerInfo[k].cards;
			// When visible cards are listed, one extra face-down slot is created at index 0. That
			// is why the loop below writes to cardObjects[l + 1]: 3 listed cards give 4 objects,
			// with 1 to 3 turned face up.
			bool hasCards = cards != null && cards.Length != 0;
			int cardCount = player.cardNumber;
			if (hasCards)
			{
				cardCount = cards.Length + 1;
			}
			getCardListGroupUse(player).CreateCardArray(null, cardCount, player.cardObjects, cardPlayerPosition[player.pos], scale * cardMargin, false, CARD_SIZE["small"], otherPlayerCardAngle, false, null, alignCenter);
			if (!hasCards)
			{
				continue;
			}
			player.hand = new Hand(gameID, cards);
			for (int l = 0; l < cards.Length; l++)
			{
				int cardId = cards[l];
				// Entries equal to 99 keep the card object as created, with no SetCard or
				// ForceFaceUp.
				if (cardId != 99)
				{
					GameObject cardObject = player.cardObjects[l + 1];
					CommonCard card = cardObject.GetComponent<CommonCard>();
					card.SetCard(cardId);
					card.ForceFaceUp();
				}
			}
		}
		// The turn timer is restored only when time is nonzero and the turn is not the local
		// player's id.
		if (data.time != 0 && InfoGame.mainInfo.idPlayer != data.turnName)
		{
			setTurnToPlayer(data.turnName, data.time);
		}
	}

	public override void OnInfoMe(OnInfoMe data)
	{
		base.OnInfoMe(data);
		Player player = players[0];
		updatePlayerInfo(player.playerInfo.nick, data);
		// Unlike InfoCardPlayerInTbl, the pot comes straight from the server value instead of
		// being summed from pots.
		moneyInPot = data.moneyInPot;
		chipGroup.setPotValue(moneyInPot);
		TweenCallback faceUpCb = null;
		if (gameIsBaCay)
		{
			// The cast requires a gameIsBaCay instance to be a BaCayController; the callback runs
			// when the cover card is removed.
			faceUpCb = delegate
			{
				((BaCayController)this).onRemoveCoverCard();
			};
		}
		getCardListGroupUse(player).CreateCardArray(playerHand, 0, player.cardObjects, myPlayerCardPosition, myCardMargin, false, CARD_SIZE["big"], myPlayerCardAngle, player.isMyPlayer() && gameIsBaCay, faceUpCb, alignCenter);
		enableButtonsInGame(true);
		if (data.turnTime != 0 && data.turnName != null)
		{
			setTurnToPlayer(data.turnName, data.turnTime, data.moneyCuoc);
		}
	}

	public override void AllCardFinish(string nick, int[] card)
	{
		base.AllCardFinish(nick, card);
		Player player = getPlayer(nick);
		// Only other players' hands are replaced by the revealed cards. Card-type text is shown
		// for gameID 4, 5 and 7, then the cards are spread with showDownMargin.
		if (!player.isMyPlayer())
		{
			player.hand = ((!player.isMyPlayer()) ? new Hand(gameID, card) : playerHand);
			if (new List<int>(new int[3] { 4, 5, 7 }).IndexOf(gameID) != -1)
			{
				showPlayerCardType(player, player.hand);
			}
			setPlayerCardPosition(card, player, false, showDownMargin);
		}
	}

	public override void DealCard()
	{
		base.DealCard();
		// Deals in rounds, one card per playing player per round. The delay 0.1 * (i + j) staggers
		// them, so card 1 to the third player (j = 2) starts at 0.3 s.
		int cardCount = playerHand.Count;
		for (int i = 0; i < cardCount; i++)
		{
			for (int j = 0; j < playingName.Count; j++)
			{
				Player player = getPlayer(playingName[j]);
				bool isMe = player.isMyPlayer();
				int[] cardAngles = (isMe ? myPlayerCardAngle : otherPlayerCardAngle);
				float angle = ((cardAngles != null && cardAngles.Length != 0) ? cardAngles[i] : 0);
				TweenCallback coverCardCallback = null;
				if (isMe && gameIsBaCay)
				{
					coverCardCallback = delegate
					{
						((BaCayController)this).onRemoveCoverCard();
					};
				}
				// Each card is face up only for the local player, and a cover card is added only
				// for the local player in gameIsBaCay games.
				dealCardObj(player, isMe, null, isMe && gameIsBaCay, coverCardCallback, playerHand[i].cardId, i, cardCount, 0.1f * (i + j), angle);
			}
		}
		if (!gameIsBaCay)
		{
			showMyPlayerCardType();
		}
	}

	/// <summary>
	/// Animates one card from dealerPosition to the seat's card anchor, or to myPlayerCardPosition
	/// for the local player. For gameID 7, seat 1 lays its cards out in the reverse x direction.
	/// </summary>
	public void dealCardObj(Player player, bool faceUp, TweenCallback faceUpCallback, bool createCoverCard, TweenCallback coverCardCallback, int cardId, int cardIndex, int cardNumber, float timeDelay, float angle)
	{
		bool isMe = player.isMyPlayer();
		Vector3 cardPosition = (isMe ? myPlayerCardPosition : cardPlayerPosition[player.pos]);
		int direction = 1;
		if (gameID == 7 && player.pos == 1)
		{
			direction = -1;
		}
		getCardListGroupUse(player).CreateNewCard(cardIndex, cardNumber, player.cardObjects, cardId, faceUp, dealerPosition.position, cardPosition, faceUpCallback, createCoverCard, coverCardCallback, direction * (isMe ? myCardMargin : cardMargin), timeDelay, false, isMe ? CARD_SIZE["big"] : CARD_SIZE["small"], angle, alignCenter);
	}

	/// <summary>
	/// Show-down layout starts at the seat's x plus showDownStartX; the local player keeps
	/// myPlayerCardPosition.y and the big card size.
	/// </summary>
	public void setPlayerCardPosition(int[] card, Player player, bool skipSetCard, float cardMargin)
	{
		Vector3 position = player.transform.position;
		float x = position.x + showDownStartX;
		float y = (player.isMyPlayer() ? myPlayerCardPosition.y : position.y);
		float direction = 1f;
		if (gameID == 7 && player.pos == 1)
		{
			direction = -1f;
		}
		getCardListGroupUse(player).ShowDownCards(player.cardObjects, card, skipSetCard, direction * cardMargin, new Vector2(x, y), player.isMyPlayer() ? CARD_SIZE["big"] : CARD_SIZE["show"], 0f, alignCenter);
	}

	/// <summary>
	/// Collects every player with positive money, sorted by money descending, and passes their seat
	/// positions to chipGroup. The rank-1 name is remembered so its cards are highlighted after the
	/// chip animation. With no positive winnings there is neither animation nor highlight.
	/// </summary>
	public void sendChipToWinners(PlayerInfoOver[] playerInfo)
	{
		string winner = string.Empty;
		List<PlayerInfoOver> list = new List<PlayerInfoOver>();
		for (int i = 0; i < playerInfo.Length; i++)
		{
			PlayerInfoOver playerInfoOver = playerInfo[i];
			Player player = getPlayer(playerInfoOver.name);
			if (playerInfoOver.rank == 1)
			{
				winner = playerInfoOver.name;
			}
			if (playerInfoOver.money > 0)
			{
				PlayerInfoOver winnerInfo = new PlayerInfoOver();
				winnerInfo.money = playerInfoOver.money;
				winnerInfo.rank = playerInfoOver.rank;
				winnerInfo.pos = player.pos;
				list.Add(winnerInfo);
			}
		}
		list.Sort((PlayerInfoOver a, PlayerInfoOver b) => b.money - a.money);
		if (list.Count <= 0)
		{
			return;
		}
		int[] winnerPositions = new int[list.Count];
		for (int j = 0; j < list.Count; j++)
		{
			winnerPositions[j] = list[j].pos;
		}
		chipGroup.sendChipToWinners(winnerPositions, delegate
		{
			if (winner != string.Empty)
			{
				highlightWinnerCards(winner);
			}
		});
	}

	public void highlightWinnerCards(string winner)
	{
		// Runs only after play has stopped. All cards are blurred, then the cards of the winner's
		// computed card type are raised by 30 and unblurred in both card groups.
		if (!isPlaying)
		{
			cardGroup.BlurAllCard();
			cardGroupSpecial.BlurAllCard();
			Player player = getPlayer(winner);
			Hand hand = ((!player.isMyPlayer()) ? player.hand : playerHand);
			if (hand != null)
			{
				showPlayerCardType(player, hand);
				if (player.cardType != null)
				{
					Hand allChooseCard = player.cardType.allChooseCard;
					cardGroup.SelectCardsArr(allChooseCard, 30f);
					cardGroupSpecial.SelectCardsArr(allChooseCard, 30f);
					cardGroup.HideBlurAllCard(allChooseCard);
					cardGroupSpecial.HideBlurAllCard(allChooseCard);
				}
			}
		}
	}

	/// <summary>
	/// For gameID 8 the local player's cards live in cardGroupSpecial and everyone else's in
	/// cardGroup.
	/// </summary>
	public CardGroup getCardListGroupUse(Player player)
	{
		if (gameID == 8 && player.isMyPlayer())
		{
			return cardGroupSpecial;
		}
		return cardGroup;
	}

	public void clickRutTien()
	{
		if (gameController != null)
		{
			gameController.dialogManager.getDialogRutTien().OnShow(tableInfo.currentMinMoney, tableInfo.currentMaxMoney, SendData.onSendGetMoney);
		}
	}

	public override void clickOnButton(string button)
	{
		base.clickOnButton(button);
		// Commands outside the four bet buttons are left to the base class alone.
		if (Array.IndexOf(allRaiseCommand, button) == -1)
		{
			return;
		}
		switch (button)
		{
		case "raise":
			// The first raise click opens the slider and returns, so the buttons stay visible. The
			// second click sends the slider value minus the current bet: slider 500 with 200
			// already bet sends 300.
			if (sliderRaise.gameObject.activeSelf)
			{
				SendData.onCuocXT(-99, Mathf.FloorToInt(sliderRaise.slider.value - chipGroup.getCurrentBetMoney(0)));
				break;
			}
			toggleScroll(true);
			return;
		case "fold":
			SendData.onSendSkipTurn();
			break;
		case "check":
		case "call":
			SendData.onAccepFollow();
			break;
		}
		// After any bet command is sent, the slider closes and all four buttons hide until the
		// next turn.
		toggleScroll(false);
		setActiveButtons(allRaiseCommand, false);
	}

	public override void OnFinishGame(PlayerInfoOver[] playerInfo, Message message)
	{
		base.OnFinishGame(playerInfo, message);
		chipGroup.collectChip();
		chipGroup.setPotValue(moneyInPot);
		sendChipToWinners(playerInfo);
		if (gameHaveRaiseButton)
		{
			toggleScroll(false);
			enableButtonsInGame(false);
		}
	}

	public override void setTurnToPlayer(string nick, int time, int moneyCuoc = 0)
	{
		base.setTurnToPlayer(nick, time, moneyCuoc);
		// Every turn change closes the slider and stops the countdown. Button state is only
		// updated when the local player is in the match.
		toggleScroll(false);
		onStopCountDown();
		if (!myPlayerInMatch)
		{
			return;
		}
		Player player = getPlayer(nick);
		setButtonsInTurn(player.isMyPlayer());
		enableButtons(allRaiseCommand);
		setActiveButtons(allRaiseCommand);
		if (player.isMyPlayer())
		{
			if (selectingButton != null)
			{
				string command = selectingButton;
				unselectCurrentButton();
				// A preselected command is turned into a real action now that it is the local
				// player's turn. raise and call both send call, and check becomes fold when there
				// is a bet to match (moneyCuoc > 0).
				switch (command)
				{
				case "fold":
					clickOnButton(command);
					return;
				case "raise":
				case "call":
					clickOnButton("call");
					return;
				case "check":
					if (moneyCuoc == 0)
					{
						clickOnButton(command);
					}
					else
					{
						clickOnButton("fold");
					}
					return;
				}
			}
			else
			{
				// Without a preselection, a pending bet disables check, and also raise when the
				// bet reaches the local folowMoney. With no pending bet, call is disabled.
				if (moneyCuoc > 0)
				{
					enableButton("check", false);
					if (moneyCuoc >= player.playerInfo.folowMoney)
					{
						enableButton("raise", false);
					}
				}
				else
				{
					enableButton("call", false);
				}
			}
		}
		setCallButtonText();
	}

	public void onGetMoney()
	{
		setActiveButtons(allRaiseCommand, false);
		buttonRutTien.gameObject.SetActive(true);
		// Below the table minimum, a confirm dialog leads to the top-up dialog. With
		// auto-withdraw, min(currentMaxMoney, balance) is requested, so a max of 5000 with a
		// balance of 3000 sends 3000. Otherwise the withdraw dialog opens.
		if (InfoGame.mainInfo.money < tableInfo.currentMinMoney)
		{
			gameController.dialogManager.getDialogConfirm().OnShow("Bạn cần nạp thêm tiền để tiếp tục chơi!", delegate
			{
				gameController.dialogManager.getDialogNapTien().OnShow();
			});
		}
		else if (InfoGame.isAutoWithdraw)
		{
			SendData.onSendGetMoney(Math.Min(tableInfo.currentMaxMoney, InfoGame.mainInfo.money));
		}
		else
		{
			clickRutTien();
		}
	}

	public void onNickCuoc(int moneyInPot, int soTienTo, int moneyBoRa, string nick, string turnName, int moneyCuoc)
	{
		// The pot is overwritten with the server total, and only the added amount moneyBoRa is
		// pushed as chips. A preselected call is cleared because the amount to match has changed.
		this.moneyInPot = moneyInPot;
		Player player = getPlayer(nick);
		chipGroup.pushChip(player.pos, moneyBoRa);
		player.SetPlayerState(SpritePath.ACTION_TO, true, -50f, 80f);
		if (selectingButton != null && selectingButton == "call")
		{
			unselectCurrentButton();
		}
		setTurn(turnName, moneyCuoc);
	}

	public void onHaveNickTheo(int money, string nick, string turnName, int moneyCuoc)
	{
		moneyInPot += money;
		Player player = getPlayer(nick);
		chipGroup.pushChip(player.pos, money);
		// A zero follow is shown with the ACTION_XEM state and a nonzero one with ACTION_THEO.
		player.SetPlayerState((money != 0) ? SpritePath.ACTION_THEO : SpritePath.ACTION_XEM, true, -50f, 80f);
		setTurn(turnName, moneyCuoc);
	}

	public void onNickSkip(string nick, string turnName, int moneyCuoc)
	{
		Player player = getPlayer(nick);
		player.SetPlayerStateFold();
		cardGroup.BlurAllCard(player.cardObjects);
		setTurn(turnName, moneyCuoc);
	}

	/// <summary>
	/// Labels call from the chips in front of seat 0: TXT_ALLIN when they reach folowMoney,
	/// otherwise TXT_CALL plus the amount. Zero or less leaves the label unchanged.
	/// </summary>
	public void setCallButtonText()
	{
		Player player = players[0];
		int currentBetMoney = chipGroup.getCurrentBetMoney(player.pos);
		if (currentBetMoney <= 0)
		{
			return;
		}
		Text callText = buttonList["call"].button.GetComponentInChildren<Text>(true);
		if (currentBetMoney >= player.playerInfo.folowMoney)
		{
			callText.text = STATIC_TEXT.TXT_ALLIN;
		}
		else
		{
			callText.text = STATIC_TEXT.TXT_CALL + " " + FormatUtil.formatMoneyNoUnit(currentBetMoney);
		}
	}

	/// <summary>
	/// Affects only raise-button games. The withdraw button shows outside a game, and the bet
	/// buttons are reset and shown in a game unless isTurnChangeJoker17 is set. The reset is
	/// skipped when a game is running but the local player is not in the match.
	/// </summary>
	public void enableButtonsInGame(bool ingame, bool isTurnChangeJoker17 = false)
	{
		if (gameHaveRaiseButton)
		{
			buttonRutTien.gameObject.SetActive(!ingame);
			if (myPlayerInMatch || !ingame)
			{
				unselectCurrentButton();
				setButtonsInTurn(false);
				setActiveButtons(allRaiseCommand, ingame && !isTurnChangeJoker17);
			}
		}
	}

	public void setButtonsInTurn(bool inturn)
	{
		foreach (KeyValuePair<string, ButtonData> entry in buttonList)
		{
			ButtonData buttonInfo = entry.Value;
			buttonInfo.button.GetComponentInChildren<Text>(true).text = (inturn ? buttonInfo.text : buttonInfo.textBeforeTurn);
			buttonInfo.button.GetComponentInChildren<Toggle>(true).gameObject.SetActive(!inturn);
			// Listeners are cleared first so handlers do not pile up across turn changes. In turn
			// a click sends the command; out of turn it only toggles a preselection.
			buttonInfo.button.onClick.RemoveAllListeners();
			if (inturn)
			{
				buttonInfo.button.onClick.AddListener(delegate
				{
					clickOnButton(buttonInfo.command);
				});
			}
			else
			{
				buttonInfo.button.onClick.AddListener(delegate
				{
					onSelectButton(buttonInfo.command);
				});
			}
		}
	}

	public void unselectCurrentButton()
	{
		if (selectingButton != null)
		{
			buttonList[selectingButton].button.GetComponentInChildren<Toggle>(true).isOn = false;
			selectingButton = null;
		}
	}

	/// <summary>
	/// Clicking the already selected command clears it; clicking another one replaces the
	/// selection.
	/// </summary>
	public void onSelectButton(string command)
	{
		if (selectingButton != null)
		{
			buttonList[selectingButton].button.GetComponentInChildren<Toggle>(true).isOn = false;
		}
		if (selectingButton == command)
		{
			selectingButton = null;
			return;
		}
		buttonList[command].button.GetComponentInChildren<Toggle>(true).isOn = true;
		selectingButton = command;
	}

	public void setActiveButtons(string[] commands, bool enable = true)
	{
		for (int i = 0; i < commands.Length; i++)
		{
			setActiveButton(commands[i], enable);
		}
	}

	public void setActiveButton(string command, bool enable = true)
	{
		buttonList[command].button.gameObject.SetActive(enable);
	}

	public void enableButtons(string[] commands, bool enable = true)
	{
		for (int i = 0; i < commands.Length; i++)
		{
			enableButton(commands[i], enable);
		}
	}

	/// <summary>
	/// Unlike setActiveButton, which hides the button, this keeps it visible but greys it with
	/// blurButtonColor and blocks clicks.
	/// </summary>
	public void enableButton(string command, bool enable = true)
	{
		Button button = buttonList[command].button;
		button.image.color = (enable ? Color.white : blurButtonColor);
		button.interactable = enable;
	}

	public void showMyPlayerCardType()
	{
		if (myPlayerInMatch)
		{
			showPlayerCardType(players[0], playerHand);
		}
	}

	/// <summary>
	/// gameID 4 and 5 show the uppercase message as text, while 2, 7 and 8 show a sprite. For other
	/// IDs no text is created.
	/// </summary>
	public void showPlayerCardType(Player player, Hand hand)
	{
		HandType playerCardType = getPlayerCardType(player, hand);
		switch (gameID)
		{
		case 4:
		case 5:
			player.createCustomCardTypeText(playerCardType.message.ToUpper(), commonCasino.prefabCustomTextEff);
			break;
		case 2:
		case 7:
		case 8:
			player.CreateCardTypeText(playerCardType.spritePath, 0.5f, 5f);
			break;
		}
	}

	public HandType getPlayerCardType(Player player, Hand hand)
	{
		HandType result = null;
		switch (gameID)
		{
		case 5:
			result = player.cardType = Lieng.getCardType(new Hand[1] { hand });
			break;
		case 4:
			result = player.cardType = BaCay.getCardType(new Hand[1] { hand });
			break;
		case 2:
		case 7:
			result = player.cardType = PokerXito.getCardType(new Hand[1] { hand });
			break;
		case 8:
			// gameID 8 evaluates the hand together with tableHand, which requires this instance to
			// be a PokerController.
			result = player.cardType = PokerXito.getCardType(new Hand[2] { hand, ((PokerController)this).tableHand });
			break;
		}
		return result;
	}
}
