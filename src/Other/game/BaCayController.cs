/*
 * Runs the client side of a three-card table on top of HasBuyInCasino, switching between a betting
 * phase and a show phase. enableButtonsOnTurn is the one switch for action buttons: it hides them
 * all, then shows the bet buttons for "bet", the show button for "show", and nothing otherwise.
 * Server events call in here, and the player's own actions go out through SendData before the
 * local view updates.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaCayController : HasBuyInCasino
{
    public Text countDownText;

    public Button[] baCayBetButton;

    public Button buttonHienBai;

    /// <summary>
    /// Stake multipliers matched to baCayBetButton by index, so at least four bet buttons are
    /// needed.
    /// </summary>
    private int[] raiseValue = new int[] { 1, 2, 5, 10 };

    public void clickCuoc(int value)
    {
        SendData.onSendCuocBC(value);
        // Hides every action button after sending; only a failed bet in onCuoc3Cay shows the bet
        // buttons again.
        this.enableButtonsOnTurn(null);
    }

    public void clickHienBai()
    {
        SendData.onFlip3Cay();
        this.onFlipCard();
    }

    public void enableBetButton(bool enable = true)
    {
        for (int i = 0; i < this.baCayBetButton.Length; i++)
        {
            this.baCayBetButton[i].gameObject.SetActive(enable);
        }
    }

    public void enableButtonsOnTurn(string turnName = null)
    {
        this.removeButtons();
        if (turnName == null)
        {
            return;
        }
        if (turnName != "bet")
        {
            if (turnName != "show")
            {
                return;
            }
            this.buttonHienBai.gameObject.SetActive(true);
        }
        else
        {
            this.enableBetButton(true);
            return;
        }
    }

    public override void initCasino()
    {
        // These scales are set before base.initCasino, and the width entries below are read only
        // after it returns.
        CARD_SIZE["small"] = 0.4f;
        CARD_SIZE["show"] = 0.6f;
        CARD_SIZE["big"] = 0.8f;
        base.initCasino();
        this.myCardMargin = CARD_SIZE["bigWidth"] * 0.95f;
        // players[0] is treated as the local player, and own cards start one margin to the left of
        // that seat.
        this.myPlayerCardPosition = this.players[0].transform.position + new Vector3(-this.myCardMargin, 0f);
        this.cardMargin = CARD_SIZE["smallWidth"] * 0.3f;
        this.showDownMargin = CARD_SIZE["showWidth"] * 0.7f;
        this.showDownStartX = -this.showDownMargin;
        this.countDownStart.onStopCountDown = (() => this.countDownText.gameObject.SetActive(false));
    }

    public void initNewBaCayGame()
    {
        this.OnClearBoard(true);
        this.isPlaying = true;
    }

    public override void OnClearBoardSuccess()
    {
        base.OnClearBoardSuccess();
        this.enableButtonsOnTurn(null);
    }

    public override void OnFinishGame(PlayerInfoOver[] playerInfo, Message message)
    {
        base.OnFinishGame(playerInfo, message);
        this.chipGroup.collectChip();
        this.sendChipToWinners(playerInfo);
        this.countDownStart.StopCountDown();
    }

    public override void OnInfoMe(OnInfoMe data)
    {
        // isBet of 1 restarts the betting phase with cleared cards; any other value lets the base
        // handle the data and starts the show phase with the given turn time.
        if (data.isBet != 1)
        {
            base.OnInfoMe(data);
            this.enableButtonsOnTurn("show");
            this.OnTurnShow(data.turnTime);
        }
        else
        {
            this.cardGroup.Clear();
            this.onBeginRiseBacay(data.turnTime, 0);
        }
    }

    public override void onJoinTableSuccess(string master)
    {
        base.onJoinTableSuccess(master);
        for (int i = 0; i < this.raiseValue.Length; i++)
        {
            // bet is declared inside the loop so each listener keeps its own amount, e.g. a stake
            // of 1000 gives buttons for 1000, 2000, 5000 and 10000.
            int bet = this.raiseValue[i] * this.tableInfo.moneyTable;
            this.baCayBetButton[i].GetComponentInChildren<Text>().text = "CƯỢC " + FormatUtil.formatMoneyNoUnit(bet);
            this.baCayBetButton[i].onClick.AddListener(() => this.clickCuoc(bet));
        }
        this.enableButtonsOnTurn(null);
    }

    public void onBeginRiseBacay(int turnTime, int turntimeStart = 0)
    {
        this.initNewBaCayGame();
        // turnTime of -1 means no countdown: only a status text appears and no bet buttons are
        // shown.
        if (turnTime != -1)
        {
            string message = "Xin chờ người chơi khác đặt cược!";
            // The master does not bet, so only other players get the bet buttons and an empty
            // text, while the master keeps the default message.
            if (!this.players[0].playerInfo.isMaster)
            {
                message = string.Empty;
                this.enableButtonsOnTurn("bet");
            }
            this.countDownText.text = message;
            this.countDownText.gameObject.SetActive(true);
            this.countDownStart.StartCountDown(turnTime);
        }
        else
        {
            this.countDownText.text = "Bàn đang bắt đầu đặt cược.";
            this.countDownText.gameObject.SetActive(true);
        }
    }

    public void onCuoc3Cay(int success, string nickCuoc, int moneyCuoc, string msg)
    {
        print(success + "-" + nickCuoc + "-" + moneyCuoc);
        // A failed bet shows the bet buttons again; a successful one pushes moneyCuoc chips from
        // both the master's and the bettor's seats.
        if (success != 1)
        {
            this.enableButtonsOnTurn("bet");
        }
        else
        {
            Player master = this.getPlayer(this.tableInfo.master);
            Player bettor = this.getPlayer(nickCuoc);
            this.chipGroup.pushChip(master.pos, moneyCuoc);
            this.chipGroup.pushChip(bettor.pos, moneyCuoc);
        }
    }

    public void onFlipCard()
    {
        this.showMyPlayerCardType();
        this.enableButtonsOnTurn(null);
        this.cardGroup.removeAllCoverCard();
    }

    public void onRemoveCoverCard()
    {
        // Once the show button is visible and no cover card is left visible, this acts like a
        // click on it and sends the flip to the server.
        if (this.buttonHienBai.gameObject.activeSelf && this.cardGroup.getVisibleCoverCard() == 0)
        {
            this.clickHienBai();
        }
    }

    public void OnTurnShow(int time)
    {
        this.countDownText.gameObject.SetActive(false);
        this.countDownStart.StartCountDown(time);
    }

    public void removeButtons()
    {
        this.buttonHienBai.gameObject.SetActive(false);
        this.enableBetButton(false);
    }

    public override void startTableOk(int[] cardHand, Message msg, string[] nickPlay)
    {
        base.startTableOk(cardHand, msg, nickPlay);
        // After the deal the show phase starts with a fixed countdown of 10.
        this.enableButtonsOnTurn("show");
        this.OnTurnShow(10);
    }

    public override void AllCardFinish(string nick, int[] card)
    {
        base.AllCardFinish(nick, card);
        // The flip happens only when the finished cards are the local player's own.
        if (this.players[0].playerInfo.nick == nick)
        {
            this.onFlipCard();
        }
    }
}
