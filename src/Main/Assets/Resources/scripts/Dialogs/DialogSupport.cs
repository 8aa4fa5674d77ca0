/*
 * Support dialog that either opens a phone call to the hotline or opens one of several support
 * URLs chosen by button index.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogSupport : MyDialogs
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void callHotLine()
    {
        Application.OpenURL("tel://" + InfoGame.TXT_PhoneNumber);
    }

    public void clickSupport(int type)
    {
        // Indexes 0 to 2 select specific pages, and any other index falls through to support_gopy.
        string support = string.Empty;
        if (type == 0)
        {
            support = Res.support_thecao;
        }
        else if (type == 1)
        {
            support = Res.support_sms;
        }
        else if (type == 2)
        {
            support = Res.support_doithuong;
        }
        else
        {
            support = Res.support_gopy;
        }

        Application.OpenURL(support);
    }
}
