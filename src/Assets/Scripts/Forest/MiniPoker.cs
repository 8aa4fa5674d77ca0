/*
 * Runs a mini poker dialog. While the dialog is active it polls the server for pot values every
 * two seconds, and it sends spin requests for the chosen bet level. When the server's answer
 * arrives through startSpine, the result is first added to the history dialog, then the spin
 * animation and cards start. Two seconds later, coroutines show the amount won and the hand type
 * image. typeBet is an index from 0 to 2 into moneyPot and moneyBets, shared by bet selection, the
 * pot display and spin requests.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MiniPoker : MyDialogs
{
    public Toggle tgAuto;
    public Text textMoneyWin;
    public Image imageTypeCard;
    public Text textPhien;
    public Text textPot;
    public Text textMymoney;
    public Animator animSpin;
    public MiniPokerCards miniPokerCards;
    public int typeBet;
    public Image[] imageBet;
    /// <summary>
    /// Pot values for each bet level, replaced as a whole by onInfo and indexed by typeBet.
    /// </summary>
    private int[] moneyPot = new int[3];
    /// <summary>
    /// Bet amounts for each level, read only to fill history records: level 1 records a bet of
    /// 1000.
    /// </summary>
    private int[] moneyBets = new int[] { 100, 1000, 5000 };
    private float timeSend;
    // Use this for initialization
    void Start()
    {
        // Turning auto on sends one spin request at once; turning it off sends nothing.
        tgAuto.onValueChanged.AddListener(delegate (bool isOn) {
            if (tgAuto.isOn)
            {
                SendData.startMiniPoker((sbyte)typeBet);
            }
        });
    }

    // Update is called once per frame
    void Update()
    {
        // Polls pot info every two seconds and refreshes the player's money text every frame.
        timeSend += Time.deltaTime;
        if (timeSend >= 2)
        {
            timeSend = 0;
            SendData.onGetInfoMiniPoker();
        }
        textMymoney.text = FormatUtil.formatMoneyDetailNoUnit(InfoGame.mainInfo.money);
    }
    public override void OnHide()
    {
        base.OnHide();
        // Closing the dialog does not clear the toggle, so the player is only warned that auto
        // play is still on.
        if (tgAuto.isOn)
        {
            GameController.Instance().dialogManager.getToast().OnShow("Bạn đã đóng Minipoker\nHiện tại bạn vẫn đang để auto chơi!");
        }
    }
    public override void OnShow()
    {
        base.OnShow();
        // Clears the spin flag and hides leftover effects so a reopened dialog accepts a new spin.
        miniPokerCards.isSpin = false;
        textMoneyWin.gameObject.SetActive(false);
        imageTypeCard.gameObject.SetActive(false);
        SendData.onGetInfoMiniPoker();
    }
    public void startSpin()
    {
        if (miniPokerCards.isSpin)
        {
            GameController.Instance().dialogManager.getToast().OnShow("Vui lòng chờ quay hết ván!");
        }
        else
        {
            SendData.startMiniPoker((sbyte)typeBet);
        }
    }
    public void onInfo(int[] _moneyPot)
    {
        // Tweens the pot text from the old to the new value of the current level, then keeps the
        // new array for later level switches.
        GameController.tweenNumber(moneyPot[typeBet], _moneyPot[typeBet], textPot);
        this.moneyPot = _moneyPot;
    }
    public void setTypeBet(int id)
    {
        typeBet = id;
        for (int i = 0; i < imageBet.Length; i++)
        {
            imageBet[i].sprite = Resources.Load<Sprite>(SpritePath.BUTTON_BET);
        }
        // Every button gets the plain sprite first and then only the chosen one is focused; the
        // cached pot shows at once while fresh info is requested.
        imageBet[id].sprite = Resources.Load<Sprite>(SpritePath.BUTTON_BET_FOCUS);
        SendData.onGetInfoMiniPoker();
        textPot.text = FormatUtil.formatMoneyDetailNoUnit(moneyPot[typeBet]);
    }
    public void startSpine(sbyte[] rs, sbyte cardType, int moneyWin, int  moneyPlayer, string mess, sbyte typeBet, long idMatch)
    {
        HistoryMiniPokerInfo historyMiniPokerInfo = new HistoryMiniPokerInfo();
        historyMiniPokerInfo.idMatch = idMatch;
        // The typeBet parameter hides the field here, so the recorded bet comes from the level
        // passed in with the result.
        historyMiniPokerInfo.bet = moneyBets[typeBet];
        historyMiniPokerInfo.win = moneyWin;
        historyMiniPokerInfo.time = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
        historyMiniPokerInfo.result = new int[rs.Length];
        for (int i=0;i < historyMiniPokerInfo.result.Length;i++)
        {
            historyMiniPokerInfo.result[i] = rs[i];
        }
        GameController.Instance().dialogManager.getDialogLichSu().addItemMiniPoker(historyMiniPokerInfo);

        animSpin.SetTrigger("start");
        miniPokerCards.startSpin(rs);
        textPhien.text = "#" + idMatch;
        StartCoroutine(_startSpine(cardType, moneyWin, moneyPlayer, mess, typeBet));
    }
    IEnumerator _startSpine(sbyte cardType, int moneyWin, int moneyPlayer, string mess, sbyte typeBet)
    {
        // Waits two seconds for the spin before showing the outcome; the type image shows even
        // when nothing is won.
        yield return new WaitForSeconds(2);

        if (moneyWin > 0)
        {
            //win
            StartCoroutine(_startMoneyEff(moneyWin));
        }
        StartCoroutine(_startTypeCardEff(cardType));
    }
    IEnumerator _startMoneyEff(int moneyWin)
    {
        textMoneyWin.gameObject.SetActive(true);
        textMoneyWin.text = "+" + FormatUtil.formatMoneyDetail(moneyWin);
        // Starts at y -30 and rises to 50 in 0.3 s, then hides after 1.5 s.
        textMoneyWin.transform.localPosition = new Vector3(0, -30, 0);
        textMoneyWin.transform.DOLocalMoveY(50, 0.3F);
        yield return new WaitForSeconds(1.5F);
        textMoneyWin.gameObject.SetActive(false);
    }
    IEnumerator _startTypeCardEff(sbyte cardType)
    {
        // Codes -1, 0, 1 and 9 use fixed sprites; any other code indexes POKER_HAND_TYPE directly,
        // so 5 reads entry 5.
        string sprite = SpritePath.POKER_TYPE_MAUTHAU;
        if (cardType == -1)
        {
            //Mau thau
            sprite = SpritePath.POKER_TYPE_MAUTHAU;
        }
        else if (cardType == 0)
        {
            // doi
            sprite = SpritePath.POKER_TYPE_DOI;
        }
        else if (cardType == 1)
        {
            //doi J
            sprite = SpritePath.POKER_TYPE_DOIJ;
        }
        else if (cardType == 9)
        {
            //no hu
            sprite = SpritePath.POKER_TYPE_NOHU;
        }
        else
        {
            //get type card
            sprite = LogicUtility.POKER_HAND_TYPE[cardType].spritePath;
        }
        imageTypeCard.sprite = Resources.Load<Sprite>(sprite);
        imageTypeCard.SetNativeSize();
        // Scales in from zero over 0.3 s and hides again after two seconds.
        imageTypeCard.transform.localScale = Vector3.zero;
        imageTypeCard.transform.DOScale(Vector3.one, 0.3F);
        imageTypeCard.gameObject.SetActive(true);
        yield return new WaitForSeconds(2);
        imageTypeCard.gameObject.SetActive(false);
    }
    public void clickBXH()
    {
        SendData.onGetTopMiniPoker();
        GameController.Instance().dialogManager.getDialogWaiting().OnShow();
    }
    public void clickLichSu()
    {
        GameController.Instance().dialogManager.getDialogLichSu().OnShowMiniPoker();
    }
    public void clickLuatChoi()
    {
        GameController.Instance().dialogManager.getDialogLuatChoi().OnShow(10);
    }
}
