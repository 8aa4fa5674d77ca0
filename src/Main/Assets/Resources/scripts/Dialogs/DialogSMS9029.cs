/*
 * Confirm dialog for one SMS option that lets the player pick a carrier button and then sends the
 * message. OnShow stores the option and its text, and clickOK chooses the syntax from the raw
 * button index.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DialogSMS9029 : MyDialogs
{
    public Button[] telcos;
    public Text text;
    int typeTelco = 0;
    public SMSInfo smsInfo;
    // Use this for initialization
    void Start()
    {
        setTypeTelco(0);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void clickOK()
    {
        // Button index 0 uses syntaxVT and every other index uses the default syntax; the index is
        // used directly, with no code mapping.
        if (typeTelco == 0)
        {
            GameController.sendSMS(smsInfo.syntaxVT, smsInfo.port);
        }
        else
        {
            GameController.sendSMS(smsInfo.syntax, smsInfo.port);
        }

        OnHide();
    }

    public void setTypeTelco(int type)
    {
        typeTelco = type;
        for (int i = 0; i < telcos.Length; i++)
        {
            // All buttons reset to normal size and 30% opacity, then the chosen one is enlarged
            // and made opaque.
            telcos[i].transform.DOKill();
            telcos[i].transform.DOScale(Vector3.one, 0.2f);
            telcos[i].image.DOFade(0.3f, 0.2f);
        }

        telcos[type].transform.DOScale(new Vector3(1.1f, 1.1f, 1.12f), 0.2f);
        telcos[type].image.DOFade(1, 0.2f);
    }

    public void OnShow(string mess, SMSInfo info)
    {
        smsInfo = info;
        text.text = mess;
        base.OnShow();
    }
}
