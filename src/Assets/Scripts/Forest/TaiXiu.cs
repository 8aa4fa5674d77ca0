/*
 * Shows a Tai Xiu dice round driven by server callbacks. onInfo copies round state on each
 * two-second poll, and startMiniGame and onWait switch between the betting countdown and the
 * waiting countdown. OnRaise adds the player's accepted bets, and onFinishGame shows totals,
 * records history and highlights the winning side. Both countdowns are held in seconds and run
 * down in Update. Awake must run before Start and any callback, because it builds info and the
 * twenty history dots that the other methods read.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TaiXiu : MyDialogs
{
    /// <summary>
    /// Round state: Awake creates it, onInfo overwrites it through copyValue, and resetData clears
    /// it.
    /// </summary>
    TaiXiuInfo info;
    public GameObject bkgTime;
    public Text textPhien;
    public Image imageTai;
    public Image imageXiu;

    public Text textMyMoney;
    public Text textAllBetTai;
    public Text textAllBetXiu;
    public Text textMyBetTai;
    public Text textMyBetXiu;
    public Text textSoNgTai;
    public Text textSoNgXiu;
    public Text textTimeWait;
    public Text textTimeBet;
    public Button buttonBetTai;
    public Button buttonBetXiu;
    public XucXac xucXac;
    /// <summary>
    /// Seconds left in the waiting phase, clamped at zero in Update.
    /// </summary>
    private float timeWait;
    /// <summary>
    /// Seconds left in the betting phase; reaching zero hides the bet timer.
    /// </summary>
    private float timeRise;
    public Text textButtonTai;
    public Text textButtonXiu;
    public GameObject dotParent;
    /// <summary>
    /// Twenty dots built in Awake that show recent round results.
    /// </summary>
    private Image[] imageDot;
    public PickMoney pickMoney;
    float timeSend;
    // Use this for initialization
    void Awake()
    {
        info = new TaiXiuInfo();
        info.resultTaiXiu = new ResultTaiXiu(1, 1, 1);
        imageDot = new Image[20];
        for (int i = 0; i < 20; i++)
        {
            // Each dot is created in code under dotParent with the Tai sprite, and onInfo later
            // hides it or changes its sprite.
            GameObject dot = new GameObject("dot");
            dot.AddComponent<Image>();
            dot.transform.SetParent(dotParent.transform);
            imageDot[i] = dot.GetComponent<Image>();
            imageDot[i].overrideSprite = Resources.Load<Sprite>(SpritePath.TX_DOT_TAI);
            imageDot[i].SetNativeSize();
            imageDot[i].transform.localScale = Vector3.one;
        }
    }
    void Start()
    {
        resetData();
        pickMoney.gameObject.SetActive(false);
        Sequence sequence = DOTween.Sequence();
        // Only the last dot bounces, moving 10 units up and back every 0.4 s, with no end.
        Tween t1 = imageDot[19].transform.DOLocalMoveY(10, 0.2F).SetEase(Ease.Linear);
        Tween t2 = imageDot[19].transform.DOLocalMoveY(0, 0.2F).SetEase(Ease.Linear);
        sequence.Append(t1).Append(t2).SetLoops(-1);
    }

    // Update is called once per frame
    void Update()
    {
        timeWait -= Time.deltaTime;
        if (timeWait <= 0)
        {
            timeWait = 0;
        }
        // The cast truncates, so 4.7 s left shows as 4.
        textTimeWait.text =FormatUtil.formatTime((int)timeWait);

        timeRise -= Time.deltaTime;
        if (timeRise <= 0)
        {
            timeRise = 0;
            textTimeBet.gameObject.SetActive(false);
        }
        textTimeBet.text = FormatUtil.formatTime((int)timeRise);

        timeSend += Time.deltaTime;
        // Polls round info every two seconds while the dialog is active.
        if (timeSend >= 2)
        {
            timeSend = 0;
            SendData.onGetInfoTX();
        }
        textMyMoney.text = FormatUtil.formatMoney(InfoGame.mainInfo.money);
    }
    public void startMiniGame(int timeRise)
    {
        resetData();
        textTimeBet.gameObject.SetActive(true);
        textTimeWait.gameObject.SetActive(false);
        bkgTime.gameObject.SetActive(false);
        // Integer division: 15500 becomes 15 before Update counts it down.
        this.timeRise = timeRise / 1000;
    }
    void resetData()
    {
        info.reset();
        // Kills any running highlight tweens on the two side images.
        imageTai.DOKill();
        imageXiu.DOKill();
        timeWait = 0;
        timeRise = 0;
        xucXac.gameObject.SetActive(false);
        textTimeBet.gameObject.SetActive(false);
        textTimeWait.gameObject.SetActive(false);
        textSoNgTai.text = "0";
        textSoNgXiu.text = "0";
        textMyBetTai.text = "0";
        textMyBetXiu.text = "0";
        textAllBetTai.text = "0";
        textAllBetXiu.text = "0";
        textButtonTai.text = "0";
        textButtonXiu.text = "0";
        xucXac.gameObject.SetActive(false);
        bkgTime.gameObject.SetActive(false);
    }
    public void onWait(int timeWait)
    {
        textTimeBet.gameObject.SetActive(false);
        textTimeWait.gameObject.SetActive(true);
        bkgTime.gameObject.SetActive(true);
        this.timeWait = timeWait / 1000;
    }
    public void onFinishGame(sbyte face1, sbyte face2, sbyte face3, int tongTai, int tongXiu, int playersTai, int playersXiu)
    {
        pickMoney.hide();
        textTimeBet.gameObject.SetActive(false);
        textTimeWait.gameObject.SetActive(false);
        bkgTime.gameObject.SetActive(false);
        textAllBetTai.text = FormatUtil.formatMoneyDetailNoUnit(tongTai);
        textAllBetXiu.text = FormatUtil.formatMoneyDetailNoUnit(tongXiu);
        textSoNgTai.text = playersTai + "";
        textSoNgXiu.text = playersXiu + "";
        addHistory(face1, face2, face3);
        
        // Coroutines can't start on an inactive GameObject, so a hidden dialog skips the
        // two-second delay and highlights at once.
        if (gameObject.activeInHierarchy)
            StartCoroutine(onWin(face1, face2, face3));
        else
            _onWin(face1, face2, face3);
        xucXac.show(face1, face2, face3);
    }
    void _onWin(sbyte face1, sbyte face2, sbyte face3)
    {
        imageTai.DOKill();
        imageXiu.DOKill();
        Image img = imageTai;
        // A dice sum of 10 or less highlights Xiu, otherwise Tai: 3+4+3 gives Xiu and 4+4+3 gives
        // Tai.
        if ((face1 + face2 + face3) <= 10)
        {
            img = imageXiu;
        }
        Sequence sequence = DOTween.Sequence();
        Tween t1 = img.transform.DOScale(1.2F, 0.2F).SetEase(Ease.Linear);
        Tween t2 = img.transform.DOScale(1F, 0.2F).SetEase(Ease.Linear);
        // Each pulse takes 0.4 s, so eight loops last 3.2 s.
        sequence.Append(t1).Append(t2).SetLoops(8);
    }
    void addHistory(sbyte face1, sbyte face2, sbyte face3)
    {
        // A round is recorded only when the player bet or got a refund in it.
        if((info.myMoneyTai+ info.mymoneyXiu+ info.moneyRefund) != 0)
        {
            // Keeps an existing time and stamps local time only when info.time is empty.
            if(info.time == string.Empty)
            {
                info.time = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            }
            HistoryTXInfo historyTXInfo = new HistoryTXInfo();
            historyTXInfo.id = info.id;
            historyTXInfo.time = info.time;
            historyTXInfo.result = new ResultTaiXiu(face1, face2, face3);
            // The side is 1 whenever any Tai bet exists and 0 otherwise, so a round with bets on
            // both sides is recorded as Tai.
            if(info.myMoneyTai > 0)
            {
                historyTXInfo.cuaDat = 1;
            }
            else
            {
                historyTXInfo.cuaDat = 0;
            }
            // The recorded stake adds the refund to both sides' bets.
            historyTXInfo.dat = info.myMoneyTai + info.mymoneyXiu + info.moneyRefund;
            historyTXInfo.traLai = info.moneyRefund;
            historyTXInfo.nhan = info.moneyWin;
            GameController.Instance().dialogManager.getDialogLichSu().addItemTX(historyTXInfo);
        }
    }
    IEnumerator onWin(sbyte face1, sbyte face2, sbyte face3)
    {
        yield return new WaitForSeconds(2);
        _onWin(face1, face2, face3);
    }
    public void onInfo(TaiXiuInfo _info)
    {
        // Tweens the totals from the old values before copyValue overwrites them.
        GameController.tweenNumber(info.moneyTai, _info.moneyTai, textAllBetTai);
        GameController.tweenNumber(info.moneyXiu, _info.moneyXiu, textAllBetXiu);
        info.copyValue(_info);
        textSoNgTai.text = info.playerTai + "";
        textSoNgXiu.text = info.playerXiu + "";
        textPhien.text = "#" + info.id;
        // If both times are positive, the wait branch runs last and its display wins.
        if (info.timeRaise > 0)
        {
            textTimeBet.gameObject.SetActive(true);
            textTimeWait.gameObject.SetActive(false);
            bkgTime.gameObject.SetActive(false);
            timeRise = info.timeRaise / 1000;
        }
        if (info.timeWait > 0)
        {
            textTimeBet.gameObject.SetActive(false);
            textTimeWait.gameObject.SetActive(true);
            bkgTime.gameObject.SetActive(true);
            timeWait = info.timeWait / 1000;
        }
        // The dice are shown only once the first face is above zero.
        if (info.resultTaiXiu.face1 > 0)
        {
            xucXac.setInfo(info.resultTaiXiu);
        }
        // Hides every dot first. A history entry of 1 then gets the Tai sprite and 0 the Xiu
        // sprite, other values stay hidden, and entries past the twentieth are ignored.
        for (int i = 0; i < imageDot.Length; i++)
        {
            imageDot[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < info.history.Length; i++)
        {
            if (i < imageDot.Length)
            {
                imageDot[i].gameObject.SetActive(true);
                if (info.history[i] == 1)
                {
                    imageDot[i].overrideSprite = Resources.Load<Sprite>(SpritePath.TX_DOT_TAI);
                }
                else if (info.history[i] == 0)
                {
                    imageDot[i].overrideSprite = Resources.Load<Sprite>(SpritePath.TX_DOT_XIU);
                }
                else
                {
                    imageDot[i].gameObject.SetActive(false);
                }
            }
        }
    }
    public void OnRaise(sbyte typeTX, int money, int moneyPlayer)
    {
        pickMoney.hide();
        // typeTX 0 adds to Xiu and any other value to Tai; the tween runs from the previous total
        // to the new one.
        if (typeTX == 0)
        {
            info.mymoneyXiu += money;
            textButtonXiu.text = "0";
            GameController.tweenNumber(info.mymoneyXiu - money, info.mymoneyXiu, textMyBetXiu);
        }
        else
        {
            info.myMoneyTai += money;
            textButtonTai.text = "0";
            GameController.tweenNumber(info.myMoneyTai - money, info.myMoneyTai, textMyBetTai);
        }
    }
    public override void OnShow()
    {
        // On reopening, requests fresh info, hides the money picker and stops any running
        // highlight.
        base.OnShow();
        SendData.onGetInfoTX();
        pickMoney.hide();
        imageTai.DOKill();
        imageXiu.DOKill();
    }
    public override void OnHide()
    {
        base.OnHide();
        // When the wait background is not shown, the remaining bet seconds are passed, truncated,
        // to GameController's miniGame.onWait.
        if (!bkgTime.gameObject.activeInHierarchy)
        {
            GameController.Instance().miniGame.onWait((int)this.timeRise);
        }
    }
    public void setFocusTai(bool isFocus)
    {
        if (isFocus)
        {
            buttonBetTai.image.overrideSprite = Resources.Load<Sprite>(SpritePath.TX_BUTTONBET_FOCUS);
        }
        else
        {
            buttonBetTai.image.overrideSprite = Resources.Load<Sprite>(SpritePath.TX_BUTTONBET);
        }
    }
    public void setFocusXiu(bool isFocus)
    {
        if (isFocus)
        {
            buttonBetXiu.image.overrideSprite = Resources.Load<Sprite>(SpritePath.TX_BUTTONBET_FOCUS);
        }
        else
        {
            buttonBetXiu.image.overrideSprite = Resources.Load<Sprite>(SpritePath.TX_BUTTONBET);
        }
    }
    public void clickTai()
    {
        // Focuses Tai, clears the Xiu button amount and opens the money picker on the Tai button
        // with true; clickXiu mirrors this with false.
        setFocusTai(true);
        textButtonXiu.text = "0";
        setFocusXiu(false);
        pickMoney.show(buttonBetTai, true);
    }
    public void clickXiu()
    {
        setFocusTai(false);
        textButtonTai.text = "0";
        setFocusXiu(true);
        pickMoney.show(buttonBetXiu, false);
    }
    public void clickBXH()
    {
        SendData.onGetTopTaiXiu();
        GameController.Instance().dialogManager.getDialogWaiting().OnShow();
    }
    public void clickLichSu()
    {
        GameController.Instance().dialogManager.getDialogLichSu().OnShowTX();
    }
    public void clickLuatChoi()
    {
        GameController.Instance().dialogManager.getDialogLuatChoi().OnShow(11);
    }
}
