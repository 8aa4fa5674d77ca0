/*
 * Fills one lobby row from a TableItem and turns a click on it into a join request. setInfo must
 * run before clickTable, which reads the stored tableItem for its id and needed money. Some game
 * ids first open a dialog to pick a buy-in amount; the others join at once with -1 as the amount.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Table : MonoBehaviour
{
    public RectTransform barRectTransform;

    public Text textMucCuoc;

    public Text textCan;

    public Text textTinhTrang;

    public TableItem tableItem;

    public Text textNguoiChoi;

    public Image bar;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void setInfo(TableItem mTableItem)
    {
        this.tableItem = mTableItem;
        this.textMucCuoc.text = FormatUtil.formatMoney(this.tableItem.money);
        this.textCan.text = FormatUtil.formatMoney(this.tableItem.needMoney);
        // A locked table shows the lock label whatever its status; only unlocked tables reach the
        // status check, where 0 gives one label and any other value the other.
        if (this.tableItem.isLock == 1)
        {
            this.textTinhTrang.text = "KHÓA";
            this.textTinhTrang.color = Color.green;
        }
        else if (this.tableItem.status == 0)
        {
            this.textTinhTrang.text = "Đang chơi";
            this.textTinhTrang.color = Color.white;
        }
        else
        {
            this.textTinhTrang.text = "Chưa chơi";
            this.textTinhTrang.color = Color.white;
        }
        // With maxUser of 0 the method stops here, so the bar and the player count keep their old
        // values and the division below never divides by zero.
        if (this.tableItem.maxUser == 0)
        {
            return;
        }
        if (this.tableItem.maxUser == this.tableItem.nUser)
        {
            this.bar.overrideSprite = Resources.Load<Sprite>(SpritePath.BAR_TABLE2);
        }
        else
        {
            this.bar.overrideSprite = Resources.Load<Sprite>(SpritePath.BAR_TABLE1);
        }
        this.textNguoiChoi.text = this.tableItem.nUser + "/" + this.tableItem.maxUser;
        // Width is 265 times seated users over capacity in integer math, e.g. 3 of 4 users gives
        // 265*3/4 = 198 (truncated); height stays 31.
        this.barRectTransform.sizeDelta = new Vector2(265 * this.tableItem.nUser / this.tableItem.maxUser, 31f);
        if (this.tableItem.nUser == 0)
        {
            this.bar.gameObject.SetActive(false);
        }
        else
        {
            this.bar.gameObject.SetActive(true);
        }
    }

    public void clickTable()
    {
        // Game ids in this list go through the buy-in dialog; any other id joins directly.
        List<int> buyInGames = new List<int>()
        {
            8,
            5,
            Res.XITO,
            7
        };
        if (buyInGames.IndexOf(GameController.Instance().gameID) == -1)
        {
            GameController.Instance().dialogManager.getDialogWaiting().OnShow();
            SendData.onJoinTable(InfoGame.mainInfo.idPlayer, this.tableItem.id, string.Empty, -1);
        }
        else if (InfoGame.mainInfo.money >= this.tableItem.needMoney)
        {
            // The dialog gets needMoney and maxMoney as bounds, and its callback shows the waiting
            // dialog and sends the chosen amount with the join.
            GameController.Instance().dialogManager.getDialogRutTien().OnShow(this.tableItem.needMoney, this.tableItem.maxMoney, (int money) => {
                GameController.Instance().dialogManager.getDialogWaiting().OnShow();
                SendData.onJoinTable(InfoGame.mainInfo.idPlayer, this.tableItem.id, string.Empty, money);
            });
        }
        else
        {
            // With money below needMoney the player gets a confirm dialog whose action opens the
            // getDialogNapTien dialog.
            GameController.Instance().dialogManager.getDialogConfirm().OnShow("Số tiền của bạn không đủ để vào bàn, vui lòng nạp thêm!", () => GameController.Instance().dialogManager.getDialogNapTien().OnShow());
        }
    }
}
