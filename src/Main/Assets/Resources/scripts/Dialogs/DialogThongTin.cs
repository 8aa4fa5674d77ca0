/*
 * Profile dialog that fills in a player's info and shows the editing controls only when the
 * profile belongs to the signed-in player. Ownership is decided by comparing player ids. The click
 * handlers open other dialogs for renaming, changing the password, changing the avatar and
 * activating the account by SMS.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DialogThongTin : MyDialogs
{

    public Image imageAvatar;
    public Text textName;
    public Text textID;
    public Text textSDT;
    public Text textMoney;
    public Text textSoLanThang;
    public Text textSoLanThua;
    public Text textSoTienLonNhat;
    public Text textDangNhapCuoi;
    public GameObject goKichHoat;
    public GameObject goDoiMK;
    public GameObject goChangeAvatar;
    public GameObject goChangeName;

    public Image imageWarningName;
    public Image imageWarningActive;

    // Use this for initialization
    void Start()
    {
        // Two endless loops fade the warning icons out and back in over 0.5 s each, giving a
        // one-second blink.
        Sequence sequence = DOTween.Sequence();
        sequence.Append(imageWarningName.DOFade(0, 0.5f).SetEase(Ease.Linear)).Append(imageWarningName.DOFade(1, 0.5f).SetEase(Ease.Linear)).SetLoops(-1);

        Sequence sequen2 = DOTween.Sequence();
        sequen2.Append(imageWarningActive.DOFade(0, 0.5f).SetEase(Ease.Linear)).Append(imageWarningActive.DOFade(1, 0.5f).SetEase(Ease.Linear)).SetLoops(-1);
    }

    public void clickChangeName()
    {
        GameController.Instance().dialogManager.getDialogTextField().OnShow(2);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnShow(MainInfo info)
    {
        base.OnShow();
        // Compares ids, so any MainInfo carrying the signed-in player's id counts as their own.
        bool isThongTinCuaToi = InfoGame.mainInfo.idPlayer.Equals(info.idPlayer);

        if (isThongTinCuaToi)
        {
            textSDT.gameObject.SetActive(true);
            textID.gameObject.SetActive(true);
            goKichHoat.gameObject.SetActive(true);
            // Shown here first, then overridden by the account type check below: only types 0 and
            // 9 keep the password button.
            goDoiMK.gameObject.SetActive(true);
            goChangeAvatar.gameObject.SetActive(true);
            if (info.type == 0 || info.type == 9)
            {
                goDoiMK.gameObject.SetActive(true);
            }
            else
            {
                goDoiMK.gameObject.SetActive(false);
            }

            // Activation is hidden when InfoGame.typeActive is 9 or 10, even on the player's own
            // profile.
            if (InfoGame.typeActive == 9 || InfoGame.typeActive == 10)
            {
                goKichHoat.gameObject.SetActive(false);
            }

            // Renaming is offered only while editedName is false.
            if (!info.editedName)
            {
                goChangeName.gameObject.SetActive(true);
            }
            else
            {
                goChangeName.gameObject.SetActive(false);
            }
        }
        else
        {
            // On someone else's profile every private field and edit control is hidden, though the
            // texts below are still filled in.
            textSDT.gameObject.SetActive(false);
            goKichHoat.gameObject.SetActive(false);
            goDoiMK.gameObject.SetActive(false);
            textID.gameObject.SetActive(false);
            goChangeAvatar.gameObject.SetActive(false);
            goChangeName.gameObject.SetActive(false);
        }

        textName.text = info.namePlayer;
        textID.text = info.idPlayer;
        textSDT.text = info.phoneNumber;
        textMoney.text = FormatUtil.formatMoneyDetail(info.money);
        textSoLanThang.text = info.soLanThang + string.Empty;
        textSoLanThua.text = info.soLanThua + string.Empty;
        textSoTienLonNhat.text = FormatUtil.formatMoneyDetail(info.soTienMax);
        textDangNhapCuoi.text = info.LanDangNhapCuoi;
        // Avatar sprite paths are numbered from 1, so gender 0 loads AVATAR + 1.
        imageAvatar.overrideSprite = Resources.Load<Sprite>(SpritePath.AVATAR + (info.gender + 1));
    }

    public void clickDoiMK()
    {
        GameController.Instance().dialogManager.getDialogDoiMK().OnShow();
    }

    public void clickKichHoat()
    {
        // With isActive9029, the carrier-choice dialog handles sending; otherwise a plain confirm
        // sends the default syntax directly.
        if (InfoGame.isActive9029)
        {
            GameController.Instance().dialogManager.getDialogSMS9029().OnShow(InfoGame.activeSMS.mess, InfoGame.activeSMS);
        }
        else
        {
            GameController.Instance().dialogManager.getDialogConfirm().OnShow(InfoGame.activeSMS.mess, delegate {
                GameController.sendSMS(InfoGame.activeSMS.syntax, InfoGame.activeSMS.port);
            });
        }
    }

    public void clickChangeAvatar()
    {
        GameController.Instance().dialogManager.getDialogThayAvatar().OnShow();
    }
}
