/*
 * Gift exchange dialog with three tabs: cards, items and transaction history. On show it builds
 * gift items from InfoGame.listGift and splits them by type into two lists. The selected gift is
 * held in temp. Its image comes either from a URL download or from the matching built item. Tab
 * changes pick the first gift of a list or request the transaction list; initListTrans fills the
 * history rows.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class DialogDoiThuong : MyDialogs
{

    public GameObject common;
    public GameObject prefabGiftItem;
    public GameObject prefabLichSuItem;
    public Transform theCaoContent;
    public Transform vatPhamContent;
    public Transform transContent;
    /// <summary>
    /// Currently selected gift. It is read by clickDoiThuong and set by setTemp.
    /// </summary>
    GiftInfo temp;
    List<GiftItem> listTheCao = new List<GiftItem>();
    List<GiftItem> listVatPham = new List<GiftItem>();
    List<LichSuItem> listTrans = new List<LichSuItem>();
    public Image image;
    public Text textName;
    public Text textPrice;
    public Text textSoDu;
    public MyTab tab;

    /// <summary>
    /// While true, non-card gifts load their image from their URL. It becomes false after the item
    /// tab is first opened.
    /// </summary>
    private bool isLoad = true;

    void Start()
    {
        tab.setSecondEvent(() =>
        {
            // Tab 0 selects the first card, tab 1 the first item. An empty list throws on [0], and
            // that is only logged.
            if (tab.value == 0)
            {
                common.gameObject.SetActive(true);
                try
                {
                    setTemp(listTheCao[0].info);
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
            }
            else if (tab.value == 1)
            {
                common.gameObject.SetActive(true);
                try
                {
                    setTemp(listVatPham[0].info);
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
                isLoad = false;
            }
            else
            {
                // The history tab hides the shared detail panel and asks the server for
                // transactions behind a waiting dialog.
                common.gameObject.SetActive(false);
                SendData.onGetListTrans();
                GameController.Instance().dialogManager.getDialogWaiting().OnShow();
            }
        });
    }

    void Update()
    {

    }

    public void clickDoiThuong()
    {
        // Price plus the required minimum balance. For example, price 100000 and reqMoney 50000
        // need 150000 money.
        int tongCong = temp.price + temp.reqMoney;
        if (InfoGame.mainInfo.money < tongCong)
        {
            GameController.Instance().dialogManager.getDialogConfirm().OnShow("Bạn cần phải có ít nhất " + FormatUtil.formatMoneyDetail(tongCong) + " để đổi lấy phần quà này");
        }
        else
        {
            // The lambda reads the temp field when OK is pressed, not when the dialog opens.
            GameController.Instance().dialogManager.getDialogConfirm().OnShow("Bạn muốn đổi " + FormatUtil.formatMoney(temp.price) + " lấy " + temp.name + "?", () =>
            {
                SendData.onSendGift(temp.id);
            });
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        initListGift(InfoGame.listGift);
    }

    public void initListGift(List<GiftInfo> listGift)
    {
        // Builds only when gifts exist and the card list is still empty, so later shows reuse the
        // items already built.
        if (listGift.Count == 0 || listTheCao.Count != 0)
        {
            return;
        }
        for (int i = 0; i < listTheCao.Count; i++)
        {
            GameObject.Destroy(listTheCao[i].gameObject);
        }
        listTheCao.Clear();
        for (int i = 0; i < listVatPham.Count; i++)
        {
            GameObject.Destroy(listVatPham[i].gameObject);
        }
        listVatPham.Clear();
        for (int i = 0; i < listGift.Count; i++)
        {
            GiftInfo info = listGift[i];
            GameObject g = GameObject.Instantiate(prefabGiftItem);
            GiftItem item = g.GetComponent<GiftItem>();
            item.setInfo(info);
            // Type 1 gifts go under the card content; every other type goes under the item
            // content.
            if (info.type == 1)
            {
                g.transform.SetParent(theCaoContent, false);
                listTheCao.Add(item);
            }
            else
            {
                g.transform.SetParent(vatPhamContent, false);
                listVatPham.Add(item);
            }
        }
        // Selects the first gift in server order, whichever list it landed in.
        setTemp(listGift[0]);
    }

    public void setTemp(GiftInfo giftInfo)
    {
        temp = giftInfo;
        // Card gifts, and all gifts once isLoad is false, copy the sprite from the built item
        // found by id.
        if (isLoad && giftInfo.type != 1)
        {
            StartCoroutine(loadImage(temp.links));
        }
        else
        {
            image.overrideSprite = getGiftItem(temp).image.overrideSprite;
        }
        textName.text = temp.name;
        textPrice.text = "Giá: " + FormatUtil.formatMoneyDetail(temp.price);
        textSoDu.text = "Số dư tối thiểu: " + FormatUtil.formatMoneyDetail(temp.reqMoney);
    }

    IEnumerator loadImage(string url)
    {
        // Waits one frame before starting the download.
        yield return null;
		WWW www = new WWW(url);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			Texture2D texture = www.texture;
			// The pivot (0,0) puts the sprite's origin at its bottom-left corner.
			image.overrideSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
		}
		www.Dispose();
    }

    /// <summary>
    /// Linear search by id: cards first, then items. Returns null if there is no match.
    /// </summary>
    GiftItem getGiftItem(GiftInfo giftInfo)
    {
        for (int i = 0; i < listTheCao.Count; i++)
        {
            if (giftInfo.id == listTheCao[i].info.id)
            {
                return listTheCao[i];
            }
        }
        for (int i = 0; i < listVatPham.Count; i++)
        {
            if (giftInfo.id == listVatPham[i].info.id)
            {
                return listVatPham[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Destroys the previous rows and rebuilds one row per transaction, passing its index.
    /// </summary>
    public void initListTrans(List<TransactionItem> infos)
    {
        for (int i = 0; i < listTrans.Count; i++)
        {
            GameObject.Destroy(listTrans[i].gameObject);
        }
        listTrans.Clear();
        for (int i = 0; i < infos.Count; i++)
        {
            GameObject g = GameObject.Instantiate(prefabLichSuItem);
            LichSuItem item = g.GetComponent<LichSuItem>();
            item.setInfo(infos[i], i);
            g.transform.SetParent(transContent, false);
            listTrans.Add(item);
        }
    }
}
