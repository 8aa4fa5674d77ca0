/*
 * Password change dialog: it clears its three fields on show, checks them on OK, then sends the
 * old and new password to the server while a waiting dialog is shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DialogDoiMK : MyDialogs
{

    public InputField inputMatKhauCu;
    public InputField inputMatKhauMoi;
    public InputField inputNhapLaiMK;

    void Start()
    {

    }

    void Update()
    {

    }

    public void clickOK()
    {
        String oldPass = inputMatKhauCu.text;
        String newPass = inputMatKhauMoi.text;
        String newPass2 = inputNhapLaiMK.text;
        // Any empty field stops with a toast. The check is exact, so whitespace-only input counts
        // as filled.
        if (oldPass.Equals(string.Empty) || newPass.Equals(string.Empty) || newPass2.Equals(string.Empty))
        {
            GameController.Instance().dialogManager.getToast().OnShow("Bạn hãy nhập đủ thông tin!");
            return;
        }
        if (!newPass.Equals(newPass2))
        {
            GameController.Instance().dialogManager.getToast().OnShow("Mật khẩu mới và nhập lại mật khẩu mới phải giống nhau!");
            return;
        }
        // The waiting dialog opens before the request is sent; this class does not close it.
        GameController.Instance().dialogManager.getDialogWaiting().OnShow();
        SendData.changePass(oldPass, newPass);
    }

    public override void OnShow()
    {
        base.OnShow();
        inputMatKhauCu.text = string.Empty;
        inputMatKhauMoi.text = string.Empty;
        inputNhapLaiMK.text = string.Empty;
    }

}
