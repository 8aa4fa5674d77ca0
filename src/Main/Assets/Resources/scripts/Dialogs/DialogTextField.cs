/*
 * Single-input dialog reused for four requests chosen by a type code. OnShow sets the code and
 * labels, and clickOK sends the input through the matching request. Every request that is actually
 * sent also shows the waiting dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogTextField : MyDialogs
{

    public Text textHolder;
    public Text textContain;
    public InputField input;

    //0: quen mat khau
    //1: kich hoat tuyen tay
    //2: doi ten hien thi
    //3: gift code

    int type = 0;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void clickOK()
    {
        switch (type)
        {
            case 0:
                // Empty input only shows a toast and leaves the dialog open.
                if (input.text.Equals(string.Empty))
                {
                    GameController.Instance().dialogManager.getToast().OnShow("Nhập vào tên đăng nhập!");
                }
                else
                {
                    // This request goes through NetworkUtil.connect with the built message rather
                    // than through a direct SendData call.
                    NetworkUtil.GI().connect(SendData.onGetMessagePass(input.text));
                    GameController.Instance().dialogManager.getDialogWaiting().OnShow();
                    OnHide();
                }
                break;
            case 1:
                // Profile field 0 is sent without any empty check, and the dialog closes.
                SendData.onUpdateProfile(0, input.text);
                GameController.Instance().dialogManager.getDialogWaiting().OnShow();
                OnHide();
                break;
            case 2:
                // Unlike the other requests, this one leaves the dialog open behind the waiting
                // dialog.
                SendData.onUpdateProfile(1, input.text);
                GameController.Instance().dialogManager.getDialogWaiting().OnShow();
                break;
            case 3:
                if (input.text.Equals(string.Empty))
                {
                    GameController.Instance().dialogManager.getToast().OnShow("Hãy nhập vào mã nhận thưởng!");
                }
                else
                {
                    SendData.onSendGiftCode(input.text);
                    GameController.Instance().dialogManager.getDialogWaiting().OnShow();
                    OnHide();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// base.OnShow runs before setType, so the dialog is already active when its input and labels
    /// are reset.
    /// </summary>
    public void OnShow(int type)
    {
        base.OnShow();
        setType(type);
    }

    private void setType(int _type)
    {
        type = _type;
        // The input is cleared on every show so text from a previous type does not carry over.
        input.text = string.Empty;
        switch (type)
        {
            case 0:
                textContain.text = "Bạn hãy nhập vào tên đăng nhập (hoặc ID nếu là tài khoản Facebook) của bạn để lấy lại mật khẩu.";
                textHolder.text = "Tên đăng nhập";
                break;
            case 1:
                textContain.text = "Hãy nhập vào số điện thoại của bạn vào bên dưới.";
                textHolder.text = "Số điện thoại";
                break;
            case 2:
                textContain.text = "Đổi tên hiển thị để tránh dò mật khẩu.";
                textHolder.text = "Tên hiển thị";
                break;
            case 3:
                textContain.text = "Bạn hãy nhập mã phần thưởng vào bên dưới.";
                textHolder.text = "gift code";
                break;
            // An unknown type leaves the previous labels in place, and clickOK then does nothing.
            default:
                break;
        }
    }
}
