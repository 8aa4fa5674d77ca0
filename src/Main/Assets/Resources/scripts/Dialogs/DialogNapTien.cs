/*
 * Builds and drives a top-up dialog with card, SMS and in-app purchase tabs. Each init method
 * turns server data from InfoGame into spawned row prefabs. It first destroys the rows it made
 * before, then rebuilds from the given list. Carrier buttons go through setTypeTelco, which
 * converts the button index into a carrier code stored in typeTelco. clickNapThe sends that code
 * with a card charge, and clickSMSItem uses it to choose the SMS syntax. The last SMS option
 * clicked is kept, so a later carrier change can refresh the shown syntax and port.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DialogNapTien : MyDialogs
{
    /// <summary>
    /// Rows spawned for each section are kept so the next init call can destroy them before
    /// rebuilding.
    /// </summary>
    List<TiGiaItem> listTiGia = new List<TiGiaItem>();
    List<SMSItem> listSMS = new List<SMSItem>();
    List<TiGiaItem> listTiGiaIAP = new List<TiGiaItem>();
    List<IAPItem> listIAP = new List<IAPItem>();
    /// <summary>
    /// Set on the first OnShow, after which OnShow never rebuilds the card rates or IAP rows again.
    /// </summary>
    bool isInit;
    /// <summary>
    /// Set only when the SMS info is non-empty, so each OnShow retries until the list has data.
    /// </summary>
    bool isInitSMS;
    public MyTab tab;
    public GameObject goTelco;
    public GameObject prefab_tigia;
    public Transform tiGiaContent;

    /// <summary>
    /// Holds the carrier code produced by setTypeTelco, not the button index; for example, button 0
    /// stores 2.
    /// </summary>
    public int typeTelco = 0;
    public Button[] telcos;
    public Image currentTelco;
    public InputField inputSeri;
    public InputField inputMaso;

    public GameObject prefab_sms;
    public Transform smsContent;
    public Text textSyntax;
    public Text textPort;

    /// <summary>
    /// Last SMS option picked in clickSMSItem. It is null until then, which makes setTypeTelco skip
    /// refreshing the syntax text.
    /// </summary>
    SMSInfo temp;

    //iap
    public Transform tiGiaIAPContent;
    public GameObject prefab_iap;
    public Transform iapContent;

    // Use this for initialization
    void Start()
    {
        // Selects the first carrier button at startup so typeTelco and the highlight start out
        // consistent.
        setTypeTelco(0);
        tab.setSecondEvent(delegate
        {
            // The carrier picker is shown only on the first two tabs and hidden on any other tab.
            if (tab.value == 0 || tab.value == 1)
                goTelco.gameObject.SetActive(true);
            else
                goTelco.gameObject.SetActive(false);
        });
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Destroys every previously spawned SMS row and spawns one row per entry, in list order; an
    /// empty list just clears the section.
    /// </summary>
    public void initSMS(List<SMSInfo> infos)
    {
        for (int i = 0; i < listSMS.Count; i++)
        {
            Destroy(listSMS[i].gameObject);
        }
        listSMS.Clear();
        for (int i = 0; i < infos.Count; i++)
        {
            GameObject newGO = Instantiate(prefab_sms);
            newGO.transform.SetParent(smsContent, false);
            SMSItem smsItem = newGO.GetComponent<SMSItem>();
            smsItem.setInfo(infos[i]);
            listSMS.Add(smsItem);
        }
    }

    public void initTyGia(List<TyGia> infos)
    {
        for (int i = 0; i < listTiGia.Count; i++)
        {
            Destroy(listTiGia[i].gameObject);
        }
        listTiGia.Clear();
        for (int i = 0; i < infos.Count; i++)
        {
            GameObject newGO = Instantiate(prefab_tigia);
            newGO.transform.SetParent(tiGiaContent, false);
            TiGiaItem tigiaItem = newGO.GetComponent<TiGiaItem>();
            // The left text is the card value prefixed with a label, and the right text is the
            // formatted amount received.
            tigiaItem.set("Thẻ cào " + FormatUtil.formatMoneyNoUnit(infos[i].nap), FormatUtil.formatMoneyDetail(infos[i].nhanduoc));
            listTiGia.Add(tigiaItem);
        }
    }

    /// <summary>
    /// Each product yields two rows, a rate row and a purchase row, and both sections are cleared
    /// before rebuilding.
    /// </summary>
    public void initIAP(List<Product> infos)
    {
        for (int i = 0; i < listIAP.Count; i++)
        {
            Destroy(listIAP[i].gameObject);
        }
        for (int i = 0; i < listTiGiaIAP.Count; i++)
        {
            Destroy(listTiGiaIAP[i].gameObject);
        }
        listIAP.Clear();
        listTiGiaIAP.Clear();

        for (int i = 0; i < infos.Count; i++)
        {
            //init tygia
            GameObject newGO = Instantiate(prefab_tigia);
            newGO.transform.SetParent(tiGiaIAPContent, false);
            TiGiaItem tigiaItem = newGO.GetComponent<TiGiaItem>();
            tigiaItem.set(infos[i].moneyCharge + "$", FormatUtil.formatMoneyDetail(infos[i].moneyGet));
            listTiGiaIAP.Add(tigiaItem);

            //init iap
            GameObject newGO2 = Instantiate(prefab_iap);
            newGO2.transform.SetParent(iapContent, false);
            IAPItem iapItem = newGO2.GetComponent<IAPItem>();
            // The purchase row gets a 1-based position, so the first product is passed 1.
            iapItem.setInfo(infos[i], i + 1);
            listIAP.Add(iapItem);
        }
    }

    /// <summary>
    /// Maps the button index to a carrier code, animates the buttons and refreshes the shown SMS
    /// syntax. An index outside 0 to 2 keeps the raw index as the code.
    /// </summary>
    public void setTypeTelco(int type)
    {
        typeTelco = type;

        switch (type)
        {
            case 0:
                //viettel
                typeTelco = 2;
                break;
            case 1:
                //mobi
                typeTelco = 0;
                break;
            case 2:
                //vina
                typeTelco = 1;
                break;
        }


        for (int i = 0; i < telcos.Length; i++)
        {
            // Running tweens are stopped first so quick repeated clicks do not stack scale
            // animations. Every button then eases back to normal size and 30% opacity before the
            // chosen one is enlarged to 1.1 and made opaque.
            telcos[i].transform.DOKill();
            telcos[i].transform.DOScale(Vector3.one, 0.2f);
            telcos[i].image.DOFade(0.3f, 0.2f);
        }

        telcos[type].transform.DOScale(new Vector3(1.1f, 1.1f, 1.12f), 0.2f);
        telcos[type].image.DOFade(1, 0.2f);

        currentTelco.overrideSprite = telcos[type].image.overrideSprite;
        if (temp != null)
        {
            // Code 2 switches to syntaxVT, while codes 0 and 1 keep the default syntax; the player
            // id is appended in both cases.
            string syntax = temp.syntax + InfoGame.mainInfo.idPlayer;

            switch (typeTelco)
            {
                case 0:
                case 1:
                    break;
                case 2:
                    syntax = temp.syntaxVT + InfoGame.mainInfo.idPlayer;
                    break;
            }
            textSyntax.text = syntax;
            textPort.text = temp.port;
        }
    }

    public void clickNapThe()
    {
        string seri = inputSeri.text;
        string maso = inputMaso.text;
        // The card code must be 1 to 15 characters and the serial non-empty; either failure shows
        // a toast and sends nothing.
        if (maso.Length == 0 || maso.Length > 15)
        {
            GameController.Instance().dialogManager.getToast().OnShow("Mã số thẻ không hợp lệ!");
            return;
        }
        if (seri.Length == 0)
        {
            GameController.Instance().dialogManager.getToast().OnShow("Bạn hãy nhập vào số serial");
            return;
        }
        GameController.Instance().dialogManager.getDialogConfirm().OnShow("Hệ thống đang xử lý!");
        // The carrier code from setTypeTelco is sent here, not the button index.
        SendData.doCharging(InfoGame.mainInfo.idPlayer, typeTelco, maso, seri);
    }

    /// <summary>
    /// Builds the SMS text for the current carrier and asks for confirmation before sending. The
    /// syntax and port are shown at once, whether or not the player confirms.
    /// </summary>
    public void clickSMSItem(SMSInfo info)
    {
        string nhaMang = "VIETTEL";
        string syntax = info.syntax + InfoGame.mainInfo.idPlayer;

        // Code 2 keeps the default carrier label but switches to syntaxVT.
        if (typeTelco == 0)
        {
            nhaMang = "MOBIFONE";
        }
        else if (typeTelco == 1)
        {
            nhaMang = "VINAPHONE";
        }
        else if (typeTelco == 2)
        {
            syntax = info.syntaxVT + InfoGame.mainInfo.idPlayer;
        }

        GameController.Instance().dialogManager.getDialogConfirm().OnShow("Nạp " + FormatUtil.formatMoneyDetail(info.moneyGet) + " bằng SMS của nhà mạng " + nhaMang + "?", delegate
        {
            GameController.sendSMS(syntax, info.port);
        });

        textSyntax.text = syntax;
        textPort.text = info.port;

        // Remembered so a later carrier change can rebuild the syntax for this option.
        temp = info;
    }



    public override void OnShow()
    {
        base.OnShow();
        if (!isInit)
        {
            isInit = true;
            initTyGia(InfoGame.tygias);
            initIAP(InfoGame.listProduct);
        }

        if (!isInitSMS)
        {
            if (InfoGame.sms9029Info.Count > 0)
            {
                isInitSMS = true;
                initSMS(InfoGame.sms9029Info);
            }
        }

        if (InfoGame.chargingConfig.isIAP)
        {
            tab.setVisible(2, false);
        }
        else
        {
            tab.setVisible(2, false);
        }

        // When offDoiTHuong is true, only tab 2 stays visible and gets focus; otherwise tabs 0 and
        // 1 are shown with focus on the first.
        if (InfoGame.storeConfig.offDoiTHuong())
        {
            tab.setVisible(0, false);
            tab.setVisible(1, false);
            tab.setVisible(2, true);
            tab.setFocus(2);
        }
        else
        {
            tab.setVisible(0, true);
            tab.setVisible(1, true);
            tab.setFocus(0);
        }

        // With no visible tab there is nothing to show, so the dialog closes itself.
        if (tab.countTab() == 0)
        {
            OnHide();
        }
    }
}
