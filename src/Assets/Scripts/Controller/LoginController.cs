/*
 * Runs the login and registration screen. Awake restores the saved username, password and sound
 * settings, starts background music and shows the login panel. Account, registration and Facebook
 * logins each build a protocol message and hand it to NetworkUtil.connect behind a waiting dialog.
 * checkName is the shared validator for usernames and passwords.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginController : StageController
{
    public FacebookHelper facebookHelper;

    public GameObject login;
    public GameObject reg;
    public InputField inputUsername;
    public InputField inputPassword;
    public InputField inputUsernameReg;
    public InputField inputPasswordReg;
    public InputField inputRePasswordReg;

    void Awake()
    {
        // Registering during Awake means the screen manager knows this controller before Start
        // calls initStage, which sets it again.
        GameController.Instance().screenManager.login = this;

        inputUsername.text = Preference.getInstance().dataGame.userName;
        inputPassword.text = Preference.getInstance().dataGame.passWord;
        InfoGame.Setting.music = Preference.getInstance().dataGame.isNhacNen;
        InfoGame.Setting.sound = Preference.getInstance().dataGame.isAmThanh;
        InfoGame.Setting.nhanLoiMoiChoi = Preference.getInstance().dataGame.isNhanLoiMoiChoi;
        InfoGame.Setting.ready = Preference.getInstance().dataGame.isTuDongSS;

        GameController.Instance().audioManager.startIfNotPlaying(AudioManager.AUDIO_TYPE.BKG_MUSIC);
        toLogin();
    }

    public override void initStage()
    {
        base.initStage();
        gameController.screenManager.login = this;
    }

    void Update()
    {
    }

    public void toLogin()
    {
        login.gameObject.SetActive(true);
        reg.gameObject.SetActive(false);
    }

    public void doLoginFB(string token)
    {
        gameController.dialogManager.getDialogWaiting().OnShow();
        // The message fields are written in this order: token, version string, the build number
        // 40, device identifier, and an empty string.
        Message msg = new Message(CMD.FACEBOOK_LOGIN);
        try
        {
            msg.writer().WriteUTF(token);
            msg.writer().WriteUTF(Res.version);
            msg.writer().WriteInt(40);
            msg.writer().WriteUTF(GameController.getImei());
            msg.writer().WriteUTF(string.Empty);
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }
        NetworkUtil.GI().connect(msg);
    }

    public void toReg()
    {
        login.gameObject.SetActive(false);
        reg.gameObject.SetActive(true);
    }

    public void doLogin()
    {
        // The username is checked before the password, so only the first empty field is reported.
        if (inputUsername.text.Length == 0)
        {
            gameController.dialogManager.getToast().OnShow("Tên đăng nhập không được để trống!");
        }
        else if (inputPassword.text.Length == 0)
        {
            gameController.dialogManager.getToast().OnShow("Mật khẩu không được để trống!");
        }
        else
        {
            doLogin(inputUsername.text, inputPassword.text);
        }
    }

    public void doReg()
    {
        string username = inputUsernameReg.text;
        string password = inputPasswordReg.text;
        string repassword = inputRePasswordReg.text;
        string error = string.Empty;

        // Checks run in a fixed order and the first failure wins: empty fields first, then
        // username format and length, password length, a mismatched confirmation, password equal
        // to the username, and finally a too-simple password.
        if (username.Equals(string.Empty))
        {
            error = "Nhập vào tên đăng nhập";
        }
        else if (password.Equals(string.Empty))
        {
            error = "Nhập vào mật khẩu";
        }
        else if (repassword.Equals(string.Empty))
        {
            error = "Nhập vào nhập lại mật khẩu";
        }
        else if (checkName(username) == -1)
        {
            error = "Tên không được chứa ký tự đặc biệt!";
        }
        else if (checkName(username) == -3)
        {
            error = "Tên phải nhiều hơn 5 và ít hơn 15 ký tự";
        }
        else if (checkName(password) == -3)
        {
            error = "Mật khẩu phải nhiều hơn 5 và ít hơn 15 ký tự";
        }
        else if (!password.Equals(repassword))
        {
            error = "Mật khẩu không giống nhau";
        }
        else if (username.Equals(password))
        {
            error = "Mật khẩu không được trùng tên đăng nhập!";
        }
        else if (checkName(password) == -4)
        {
            error = "Mật khẩu quá đơn giản";
        }
        else if (password.Equals(repassword))
        {
            Preference.getInstance().dataGame.userName = username;
            Preference.getInstance().dataGame.passWord = password;
            Preference.getInstance().saveData();
            inputUsername.text = username;
            inputPassword.text = password;
            gameController.dialogManager.getDialogWaiting().OnShow();
            NetworkUtil.GI().connect(SendData.onGetMessageRegister(username, password, string.Empty, GameController.getImei()));
            return;
        }
        // Only a failed branch reaches this line, so error always holds the message for the first
        // rule that failed.
        gameController.dialogManager.getToast().OnShow(error);
    }

    public void doLogin(string username, string password)
    {
        // The credentials are saved before the request is sent, so they are kept even if the login
        // then fails.
        Preference.getInstance().dataGame.userName = username;
        Preference.getInstance().dataGame.passWord = password;
        Preference.getInstance().saveData();
        Message mess = new Message(CMD.LOGIN);
        try
        {
            mess.writer().WriteUTF(username);
            mess.writer().WriteUTF(password);
            mess.writer().WriteUTF(Res.version);
            mess.writer().WriteInt(40);
        }
        catch (System.Exception e)
        {
            Debug.Log(e);
        }
        NetworkUtil.GI().connect(mess);
        gameController.dialogManager.getDialogWaiting().OnShow();
    }

    /// <summary>
    /// Returns -3 if the length is outside 6 to 15 characters, and -1 if any character is not an
    /// ASCII letter or digit. Returns -4 for a string made of one repeated character, or one that
    /// starts with 0 or 1 and climbs by one digit each step. Any other string returns 1. Examples:
    /// "abc" gives -3, "abc_def" gives -1, "aaaaaa" gives -4, "123456" gives -4, and "234567" gives
    /// 1 because it does not start with 0 or 1.
    /// </summary>
    public static int checkName(string username)
    {
        if (username.Length > 15 || username.Length < 6)
        {
            return -3;
        }
        for (int i = 0; i < username.Length; i++)
        {
            char c = username[i];
            if (('0' <= c && c <= '9') || ('A' <= c && c <= 'Z') || ('a' <= c && c <= 'z'))
            {
                continue;
            }
            else
            {
                return -1;
            }
        }

        bool allSame = true;
        // Compares each pair of neighbouring characters; the first difference proves the string is
        // not all the same.
        for (int i = 0; i < username.Length - 1; i++)
        {
            char cP = username[i];
            char cN = username[i + 1];

            if (cP != cN)
            {
                allSame = false;
                break;
            }
        }
        if (allSame)
        {
            return -4;
        }

        bool isAscending = false;
        if (username[0] == '0' || username[0] == '1')
        {
            isAscending = true;
            for (int i = 0; i < username.Length - 1; i++)
            {
                char cP = username[i];
                char cN = username[i + 1];

                if (!('0' <= cP && cP <= '9'))
                {
                    isAscending = false;
                    break;
                }

                if (!('0' <= cN && cN <= '9'))
                {
                    isAscending = false;
                    break;
                }
                // Converts each digit character to a number and requires the next one to be
                // exactly one greater: "0123456" passes, "124567" fails at the pair 2 and 4.
                if (int.Parse(cP + string.Empty) != int.Parse(cN + string.Empty) - 1)
                {
                    isAscending = false;
                    break;
                }
            }
        }

        if (isAscending) return -4;
        return 1;
    }

    public void quenMatKhau()
    {
        // Opens the text-field dialog in mode 0.
        gameController.dialogManager.getDialogTextField().OnShow(0);
    }


    public void clickLoginFB()
    {
        facebookHelper.Login();
    }

    public override void doSupport()
    {
        // Replaces the base support dialog with a confirmation that then opens a tel: link to the
        // support number.
        gameController.dialogManager.getDialogConfirm().OnShow("Bạn muốn gọi điện thoại chăm sóc khách hàng?", () => Application.OpenURL("tel://" + InfoGame.TXT_PhoneNumber));
    }
}
