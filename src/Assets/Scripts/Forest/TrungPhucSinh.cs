/*
 * Runs the Trứng phục sinh slot dialog. While it is open, Update asks for slot info every 2 s, and
 * onInfo animates the pot of the selected bet level. startSpin sends the level and the chosen
 * lines unless the reels are still turning. The result arrives in startSpine, which records a
 * history row, then spins the reels and later shows the outcome. Switching auto on starts a spin
 * at once, and hiding the dialog with auto still on shows a warning.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TrungPhucSinh : MyDialogs
{
    public Toggle tgAuto;
    public Text textMoneyWin;
    public Text textPhien;
    public Text textPot;
    public Text textMymoney;
    public Text textLine;
    public Text textLineWin;
    public ThreeCells threeCells;
    public int typeBet;
    public Image[] imageBet;
    /// <summary>
    /// Last known pot for each bet level, indexed the same way as moneyBets.
    /// </summary>
    private int[] moneyPot = new int[3];
    /// <summary>
    /// Stake per line for each level. A round costs the stake times the line count; for example,
    /// level 1 with 20 lines costs 1000 × 20 = 20000.
    /// </summary>
    private int[] moneyBets = new int[] { 100, 1000, 5000 };
    /// <summary>
    /// All 20 lines, 0 to 19, are chosen by default.
    /// </summary>
    private sbyte[] lineChoose = new sbyte[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19 };
    private float timeSend;

    void Start()
    {
        tgAuto.onValueChanged.AddListener(delegate (bool isOn) {
            if (isOn)
            {
                startSpin();
            }
        });
    }

    void Update()
    {
        timeSend += Time.deltaTime;
        if (timeSend >= 2)
        {
            // The timer is reset to 0 rather than reduced by 2, so the leftover part of a frame is
            // dropped each time.
            timeSend = 0;
            SendData.onGetInfoSlot();
        }
        textMymoney.text = FormatUtil.formatMoneyDetailNoUnit(InfoGame.mainInfo.money);
    }

    public override void OnHide()
    {
        base.OnHide();
        if (tgAuto.isOn)
        {
            GameController.Instance().dialogManager.getToast().OnShow("Bạn đã đóng Trứng phục sinh\nHiện tại bạn vẫn đang để auto chơi!");
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        // Clears the flag that startSpin checks, so the dialog reopens ready to spin.
        threeCells.isSpin = false;
        textMoneyWin.gameObject.SetActive(false);
        textLine.text = lineChoose.Length + "";
        SendData.onGetInfoSlot();
    }

    public void startSpin()
    {
        if (threeCells.isSpin)
        {
            GameController.Instance().dialogManager.getToast().OnShow("Vui lòng chờ quay hết ván!");
        }
        else
        {
            SendData.startSlot((sbyte)typeBet, lineChoose);
        }
    }

    public void onInfo(int[] _moneyPot)
    {
        // Counts the pot text from the stored value of the current level to the new one, before
        // the array is replaced.
        GameController.tweenNumber(moneyPot[typeBet], _moneyPot[typeBet], textPot);
        this.moneyPot = _moneyPot;
    }

    public void setTypeBet(int id)
    {
        typeBet = id;
        for (int i = 0; i < imageBet.Length; i++)
        {
            imageBet[i].sprite = Resources.Load<Sprite>(SpritePath.BUTTON_BET_PS);
        }
        imageBet[id].sprite = Resources.Load<Sprite>(SpritePath.BUTTON_BET_FOCUS_PS);
        SendData.onGetInfoSlot();
        // Shows the last known pot of the new level at once; the request above brings a fresh
        // value later through onInfo.
        textPot.text = FormatUtil.formatMoneyDetailNoUnit(moneyPot[typeBet]);
    }

    public void setLineChoose(sbyte[] lines)
    {
        lineChoose = lines;
        textLine.text = lines.Length + "";
    }

    // the arguments come in ListernerServer.onStartSlot's order, read as MiniPoker.startSpine reads its own
    public void startSpine(sbyte[][] target, sbyte rate, int moneyWin, int moneyPlayer, string mess, sbyte typeBet, long idMatch, sbyte[] lineWin)
    {
        HistorySlot historySlot = new HistorySlot();
        historySlot.idMatch = idMatch;
        historySlot.lineBet = lineChoose.Length;
        // Here typeBet is the parameter from the server, which hides the field of the same name.
        historySlot.bet = moneyBets[typeBet] * lineChoose.Length;
        historySlot.win = moneyWin;
        historySlot.time = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
        historySlot.result = lineWin;
        GameController.Instance().dialogManager.getDialogLichSu().addItemTPS(historySlot);

        textPhien.text = "#" + idMatch;
        textLineWin.text = "";
        // The history row is kept even while the dialog is hidden. The animation runs only when
        // the object is active, because Unity cannot start a coroutine on an inactive object.
        if (gameObject.activeInHierarchy)
        {
            threeCells.startSpin(target);
            StartCoroutine(_startMoneyEff(moneyWin, lineWin));
        }
    }

    // when the reels stop: the winning lines (numbered from 1) and the win
    IEnumerator _startMoneyEff(int moneyWin, sbyte[] lineWin)
    {
        yield return new WaitForSeconds(3);
        // For example, server lines {0, 4} show as "1 5".
        textLineWin.text = string.Join(" ", Array.ConvertAll(lineWin, line => line + 1));
        if (moneyWin > 0)
        {
            textMoneyWin.gameObject.SetActive(true);
            textMoneyWin.text = "+" + FormatUtil.formatMoneyDetail(moneyWin);
            // The win text starts 30 below the centre, rises to 50 in 0.3 s and hides after 1.5 s;
            // a zero win shows nothing.
            textMoneyWin.transform.localPosition = new Vector3(0, -30, 0);
            textMoneyWin.transform.DOLocalMoveY(50, 0.3F);
            yield return new WaitForSeconds(1.5F);
            textMoneyWin.gameObject.SetActive(false);
        }
    }

    public void clickChonDong()
    {
        GameController.Instance().dialogManager.getDialogChonDongCuoc().OnShow();
    }

    public void clickBXH()
    {
        SendData.onGetTopSlot();
        GameController.Instance().dialogManager.getDialogWaiting().OnShow();
    }

    public void clickLichSu()
    {
        GameController.Instance().dialogManager.getDialogLichSu().OnShowTPS();
    }

    public void clickLuatChoi()
    {
        // 12 is the index of Trứng phục sinh in GameIDMap.
        GameController.Instance().dialogManager.getDialogLuatChoi().OnShow(12);
    }
}
