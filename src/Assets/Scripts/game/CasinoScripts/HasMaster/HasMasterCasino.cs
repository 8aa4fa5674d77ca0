/*
 * Drives the table view for games where one seated player is the master. It shows the start button
 * to the master or the ready button to a player who is not ready, and hides both while a match is
 * playing. Each overridden server callback first runs the base handler and then calls
 * enableReadyStartButton, so the buttons follow the state the base just updated. It also lays out
 * hands: other seats get small face-down cards, the own hand is laid face up at big scale, and
 * dealing gives one card per round to every name in playingName. When the ready setting in
 * InfoGame is on, it sends ready again on joining and after a finish.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class HasMasterCasino : CasinoController
{
    public Button buttonSanSang;

    public Button buttonBatDau;

	public bool isGameSamTLMN;

	public int playerRightIndex;

    //=====================================
    //              INIT
    //=====================================
    public override void initCasino()
    {
		// Assigned before base.initCasino so the value is already in place when the base setup
		// runs.
		testNumberPlayer = 4;
        base.initCasino();
        // Spacing of the own face-up cards in OnInfoMe and DealCard: 80% of a big card width, so
        // neighbouring cards overlap by a fifth of their width.
        cardMargin = CARD_SIZE["bigWidth"] * 0.8f;
    }


	//=====================================
	//           ON MASTER JOIN
	//=====================================
	public override void onJoinTableSuccess(string master)
	{
        enableReadyStartButton();
	    // With two seats the opponent in players[1] takes seat 2's spot, along with its card
	    // anchor and card counter. playerRightIndex becomes -1, so no seat gets the right-aligned
	    // show-down in AllCardFinish. Seats from index 2 on stop offering invites.
	    if(tableInfo.numberPlayer == 2)
		{
			playerRightIndex = -1;
			players[1].transform.position = players[2].transform.position;
			cardTransform[1].position = cardTransform[2].position;
			cardNumbers[0].transform.position = cardNumbers[1].transform.position;
			for(int i = 2; i < players.Length; i++)
			{
				players[i].setInvite(false);
			}
		}else{
			playerRightIndex = 1;
		}

        //if i joined and i ready -> click ready
        Player myPlayer = players[0];
        // Auto-ready only when seat 0 holds the own player, the stored ready setting is on and no
        // match runs. It goes through clickOnButton, so a registered leave is also cancelled.
        if (myPlayer != null && myPlayer.isMyPlayer() && InfoGame.Setting.ready && !isPlaying)
            clickOnButton("CMD_READY");
	}

    //=====================================
    //         ON RELOAD OR INFO ME
    //=====================================
    public override void onStartFail()
    {
        base.onStartFail();

        enableReadyStartButton();
    }

    public override void setPlayerInfo(PlayerInfo playerInfo, int start)
    {
        base.setPlayerInfo(playerInfo, start);
        enableReadyStartButton();
    }

    public override void setMaster(string master)
    {
        base.setMaster(master);

        enableReadyStartButton();
    }

    public override void onReady(String nick, bool ready)
    {
        base.onReady(nick, ready);

        enableReadyStartButton();
    }

	//=====================================
	//            FINISH GAME
	//=====================================
	public override void InitNewGame()
	{
		base.InitNewGame();
        enableReadyStartButton();
	}

	public override void OnFinishGame(PlayerInfoOver[] playerInfo, Message message)
	{
		base.OnFinishGame(playerInfo, message);
        enableReadyStartButton();

        // After a finish a player with the ready setting on is made ready for the next round,
        // unless he registered to leave.
        if (InfoGame.Setting.ready && !haveRegisterLeave)
        {
            clickOnButton("CMD_READY");
        }

    }

    //=====================================
    //           PLAY GAME
    //=====================================
	public override void InfoCardPlayerInTbl(OnInfoPlayer data)
	{
		base.InfoCardPlayerInTbl(data);
        // The card counts are stored before InitNewGame resets the table; for gameID 9 nothing
        // more is drawn here.
        cardNumberData = data.numCards;
        InitNewGame();

        if (gameID == 9)
        {
            return;
        }
        
		// Each other playing seat gets player.cardNumber small face-down cards at its card anchor
		// with margin 0. The own seat is skipped here.
		for(int i = 0; i < playingName.Count; i++)
		{
			string name = playingName[i];
			Player player = getPlayer(name);
			if (player.isMyPlayer()) continue; // my hand comes face up with onInfoMe

			Vector3 pos = cardTransform[player.pos].position;
			cardGroup.CreateCardArray(null, player.cardNumber, player.cardObjects, new Vector2(pos.x, pos.y),
			                                        0, true, CARD_SIZE["small"]);
		}
        
        if (data.time != 0 && !myPlayerInMatch) // a player in the match gets the turn with his cards (OnInfoMe)
		{
			setTurnToPlayer(data.turnName, data.time);
		}
	}

	public override void OnInfoMe(OnInfoMe data)
	{
		base.OnInfoMe(data);

        if (gameID == 9)
        {
            return;
        }

        // With isGameSamTLMN set, the own hand is sorted by value before it is laid out, here and
        // in DealCard, so a rejoin and a fresh deal show the same order.
        if (isGameSamTLMN)
        {
            playerHand.sortByValue();
        }
        
        Player myPlayer = players[0];

		Vector3 pos = cardTransform[myPlayer.pos].position;
		cardGroup.CreateCardArray(playerHand, 0, myPlayer.cardObjects, new Vector2(pos.x, pos.y),
												cardMargin, false, CARD_SIZE["big"]);

		if (data.turnTime != 0)
		{
			setTurnToPlayer(data.turnName, data.turnTime);
		}
	}

	public override void DealCard()
	{
		base.DealCard();

	    if (isGameSamTLMN)
	    {
	        playerHand.sortByValue();
	    }

	    //There are gameData.numberCardDeal cards must be deal
        for(int cardDealIndex = 0; cardDealIndex < gameData.numberCardDeal; cardDealIndex++)
		{
			// Cards go out round by round: pass cardDealIndex gives that card to every playing
			// seat with a delay of cardDealIndex * 0.1 s. With 13 cards, the last round starts
			// after 1.2 s.
			for(int nameIndex = 0; nameIndex < playingName.Count; nameIndex++)
			{
				string playerName = playingName[nameIndex];
				Player player = getPlayer(playerName);

                bool faceUp = player.isMyPlayer();
				Vector3 pos = cardTransform[player.pos].position;
				float scale = faceUp ? CARD_SIZE["big"] : CARD_SIZE["small"];
                
				//+ Phom: the last card is dealt only to the master
				if(gameID == 0 && cardDealIndex == gameData.numberCardDeal - 1 && ((PhomController)this).phomMaster != player.playerInfo.nick) continue;
                
                int cardId = 0;
                // Indexes past the end of playerHand, such as the Phom card that only the master
                // gets, fall back to card id 0.
                if(playerHand.Count > cardDealIndex) cardId = playerHand[cardDealIndex].cardId;

                cardGroup.CreateNewCard(cardDealIndex, gameData.numberCardDeal, player.cardObjects, 
                                        cardId, faceUp, new Vector2(tableCardPosition.position.x, tableCardPosition.position.y),
                                        new Vector2(pos.x, pos.y), null, false, null, cardMargin, cardDealIndex * 0.1f, true, scale);
			}
		}
        
    }

	//+ Only enable when IsGameEndAllCard is true
	public override void AllCardFinish (string nick, int[] card)
    {
        base.AllCardFinish (nick, card);

        Player player = getPlayer(nick);
        if(player.isMyPlayer())
        {
            return;
        }

        player.hand = new Hand(gameID, card);
        player.hand.sortByValue();

        float smallMagin = CARD_SIZE["smallWidth"] * 0.4f;
        Vector3 pos = cardTransform[player.pos].position;
        // The seat at playerRightIndex starts its row left of the anchor by the full row width, so
        // the row ends at the anchor. For example, 10 cards with margin m start 9m to the left.
        float startX = pos.x + ((player.pos == playerRightIndex) ? -smallMagin * (card.Length - 1) : 0);
        cardGroup.ShowDownCards(player.cardObjects, card, false, smallMagin, 
                                new Vector2(startX, pos.y), 0, 0);
    }

    //=====================================
    //        BUTTON SUPPORT
    //=====================================
    public override void clickOnButton(string button)
    {
        base.clickOnButton(button);

        // Both actions run after the base handler, and both cancel a pending registered leave.
        switch (button)
        {
            case "CMD_START_GAME":
                clickBatDau();
                setRegisterLeave(false);
                break;
            case "CMD_READY":
                clickSanSang();
                setRegisterLeave(false);
                break;
        }
    }
    
    public void enableReadyStartButton()
    {
        // Both buttons are cleared first, so at most one shows: start for the master, ready for a
        // non-master who is not yet ready.
        removeReadyStartButton();
        
        //No enable when isPlaying
        if (isPlaying) return;
        
        Player myPlayer = players[0];
        if (myPlayer.playerInfo.isMaster)
        {
            buttonBatDau.gameObject.SetActive(true);
        }
        else if(!myPlayer.playerInfo.isReady)
        {
            buttonSanSang.gameObject.SetActive(true);
        }
    }

    public void clickBatDau()
    {
        // Needs more than one ready player. If some seated players are not ready, a confirm dialog
        // opens, and the button is hidden and start is sent only in its callback.
        if (getTotalPlayerReady() > 1)
        {
            if (getTotalPlayerReady() < getTotalPlayer())
            {
                gameController.dialogManager.getDialogConfirm().OnShow("Còn người chưa sẳn sàng,\nBạn có muốn bắt đầu không?", 
                    delegate ()
                    {
                        buttonBatDau.gameObject.SetActive(false);
				        SendData.onStartGame();
                    });
            }
            else
            {
                buttonBatDau.gameObject.SetActive(false);
				SendData.onStartGame();
            }
        }

        else
        {
            gameController.dialogManager.getToast().OnShow("Chưa đủ người chơi!");
        }
    }

    public void clickSanSang()
    {
        // When CONST_TEST.TEST_RUN_INGAME is not -1, nothing is sent and the button stays visible.
        if(CONST_TEST.TEST_RUN_INGAME != -1) return;
        SendData.onReady(1);
        buttonSanSang.gameObject.SetActive(false);
    }

    //+ Used when invite friend : disable all button not use in this phase
    public override void disableAllBtnTable()
    {
        base.disableAllBtnTable();
        removeReadyStartButton();
    }

    public void removeReadyStartButton()
    {
        buttonBatDau.gameObject.SetActive(false);
        buttonSanSang.gameObject.SetActive(false);
    }

    public void createWinTypeText(Player player, string wintype)
    {
        if (player == null) return;
        player.CreateCardTypeText(wintype);
    }
}
