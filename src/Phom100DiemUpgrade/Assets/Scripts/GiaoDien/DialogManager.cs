/*
 * Creates each dialog from its prefab on first request, parents it to the canvas, and caches it so
 * later requests return the same instance. Every getter passes its cached field and prefab to
 * getDialog and stores the result back in that field, which is what makes the cache work. Each
 * created dialog is also recorded in a shared list, and hideAllDialog and backButtonHandle use
 * that list to close the dialogs that are showing. Dialogs that have never been requested are not
 * in the list and are not touched.
 */
using UnityEngine;
using System.Collections.Generic;
public class DialogManager : MonoBehaviour
{
    //dialogs
    TaiXiu taiXiu;
    /// <summary>
    /// These cache fields stay null until their getter first runs.
    /// </summary>
    MiniPoker miniPoker;
    TrungPhucSinh trungPhucSinh;
    QuaySo quaySo;
    DialogConfirm dialogConfirm;
    Toast toast;
    DialogWaiting dialogWaiting;
    DialogSupport dialogSupport;
    DialogSetting dialogSetting;
    DialogTextField dialogTextField;
    DialogNapTien dialogNapTien;
    DialogThongTin dialogThongTin;
    DialogDoiMK dialogDoiMK;
    DialogHomThu dialogHomThu;
    DialogDocThu dialogDocThu;
    DialogQuest dialogQuest;
    DialogKetQua dialogKetQua;
    DialogCauThoai dialogCauThoai;
    DialogDoiThuong dialogDoiThuong;
    DialogSMS9029 dialogSMS9029;
    DialogEvent dialogEvent;
    DialogMoiBan dialogMoiBan;
    DialogThayAvatar dialogThayAvatar;
    DialogLuatChoi dialogLuatChoi;
    DialogBXH dialogBXH;
    DialogLichSu dialogLichSu;
    DialogRutTien dialogRutTien;
    DialogChonDongCuoc dialogChonDongCuoc;

    /// <summary>
    /// The parent of every created dialog. It must be set before any getter runs.
    /// </summary>
    public Canvas canvas;
    /// <summary>
    /// getDialog instantiates from these fields, so a getter whose prefab is unset fails inside
    /// Instantiate.
    /// </summary>
    public GameObject prefab_taixiu;
    public GameObject prefab_miniPoker;
    public GameObject prefab_trungPhucSinh;
    public GameObject prefab_quaySo;
    public GameObject prefab_dialogConfirm;
    public GameObject prefab_toast;
    public GameObject prefab_waiting;
    public GameObject prefab_support;
    public GameObject prefab_setting;
    public GameObject prefab_textfield;
    public GameObject prefab_napTien;
    public GameObject prefab_thongTin;
    public GameObject prefab_doiMK;
    public GameObject prefab_homThu;
    public GameObject prefab_docThu;
    public GameObject prefab_quest;
    public GameObject prefab_doiThuong;
    public GameObject prefab_sms9029;
    public GameObject prefab_ketqua;
    public GameObject prefab_event;
    public GameObject prefab_cauthoai;
    public GameObject prefab_moiban;
    public GameObject prefab_thayavatar;
    public GameObject prefab_luatchoi;
    public GameObject prefab_BXH;
    public GameObject prefab_LicSu;
    public GameObject prefab_RutTien;
    public GameObject prefab_chonDong;
    /// <summary>
    /// Holds every dialog created by getDialog, in creation order. hideAllDialog walks this list.
    /// </summary>
    List<MyDialogs> myDialogs = new List<MyDialogs>();

    void Start()
    {
    }
    void Update()
    {
    }
    /// <summary>
    /// Calls OnHide on each listed dialog whose isShowing is true. Returns true when at least one
    /// was showing, and false when none was or no dialog has been created yet.
    /// </summary>
    public bool hideAllDialog()
    {
        bool result = false;
        for (int i = 0; i < myDialogs.Count; i++)
        {
            if (myDialogs[i].isShowing)
            {
                result = true;
                myDialogs[i].OnHide();
            }
        }
        return result;
    }
    /// <summary>
    /// Returns the given dialog unchanged when it already exists. Otherwise it instantiates the
    /// prefab, parents it to the canvas while keeping its local layout (worldPositionStays false),
    /// deactivates it so it starts hidden, takes its MyDialogs component and records it in the
    /// list. The caller must store the result, because the parameter is only a copy of the field
    /// reference.
    /// </summary>
    MyDialogs getDialog(MyDialogs dialog, GameObject prefab)
    {
        if (dialog == null)
        {
            GameObject dialogGO = Instantiate(prefab);
            dialogGO.transform.SetParent(canvas.transform, false);
            dialogGO.gameObject.SetActive(false);
            dialog = dialogGO.GetComponent<MyDialogs>();
            myDialogs.Add(dialog);
        }
        return dialog;
    }
    /// <summary>
    /// Returns true when the press closed at least one dialog.
    /// </summary>
    public bool backButtonHandle()
    {
        return hideAllDialog();
    }
    public DialogConfirm getDialogConfirm()
    {
        // The cast requires the prefab's MyDialogs component to be a DialogConfirm. A prefab with
        // a different component type throws InvalidCastException.
        dialogConfirm = (DialogConfirm)getDialog(dialogConfirm, prefab_dialogConfirm);
        return dialogConfirm;
    }
    public Toast getToast()
    {
        toast = (Toast)getDialog(toast, prefab_toast);
        return toast;
    }
    public DialogWaiting getDialogWaiting()
    {
        dialogWaiting = (DialogWaiting)getDialog(dialogWaiting, prefab_waiting);
        return dialogWaiting;
    }
    public TaiXiu getTaiXiu()
    {
        // TaiXiu, MiniPoker, TrungPhucSinh and QuaySo use the same cache and list as the other
        // dialogs, so hideAllDialog closes them too.
        taiXiu = (TaiXiu)getDialog(taiXiu, prefab_taixiu);
        return taiXiu;
    }
    public DialogSupport getDialogSupport()
    {
        dialogSupport = (DialogSupport)getDialog(dialogSupport, prefab_support);
        return dialogSupport;
    }
    public DialogSetting getDialogSetting()
    {
        dialogSetting = (DialogSetting)getDialog(dialogSetting, prefab_setting);
        return dialogSetting;
    }
    public DialogTextField getDialogTextField()
    {
        dialogTextField = (DialogTextField)getDialog(dialogTextField, prefab_textfield);
        return dialogTextField;
    }
    public DialogNapTien getDialogNapTien()
    {
        dialogNapTien = (DialogNapTien)getDialog(dialogNapTien, prefab_napTien);
        return dialogNapTien;
    }
    public DialogThongTin getDialogThongTin()
    {
        dialogThongTin = (DialogThongTin)getDialog(dialogThongTin, prefab_thongTin);
        return dialogThongTin;
    }
    public DialogDoiMK getDialogDoiMK()
    {
        dialogDoiMK = (DialogDoiMK)getDialog(dialogDoiMK, prefab_doiMK);
        return dialogDoiMK;
    }
    public DialogHomThu getDialogHomThu()
    {
        dialogHomThu = (DialogHomThu)getDialog(dialogHomThu, prefab_homThu);
        return dialogHomThu;
    }
    public DialogDocThu getDialogDocThu()
    {
        dialogDocThu = (DialogDocThu)getDialog(dialogDocThu, prefab_docThu);
        return dialogDocThu;
    }
    public DialogQuest getDialogQuest()
    {
        dialogQuest = (DialogQuest)getDialog(dialogQuest, prefab_quest);
        return dialogQuest;
    }
    public DialogKetQua getDialogKetQua()
    {
        dialogKetQua = (DialogKetQua)getDialog(dialogKetQua, prefab_ketqua);
        return dialogKetQua;
    }
    public DialogCauThoai getDialogCauThoai()
    {
        dialogCauThoai = (DialogCauThoai)getDialog(dialogCauThoai, prefab_cauthoai);
        return dialogCauThoai;
    }
    public DialogDoiThuong getDialogDoiThuong()
    {
        dialogDoiThuong = (DialogDoiThuong)getDialog(dialogDoiThuong, prefab_doiThuong);
        return dialogDoiThuong;
    }
    public DialogSMS9029 getDialogSMS9029()
    {
        dialogSMS9029 = (DialogSMS9029)getDialog(dialogSMS9029, prefab_sms9029);
        return dialogSMS9029;
    }
    public DialogEvent getDialogEvent()
    {
        dialogEvent = (DialogEvent)getDialog(dialogEvent, prefab_event);
        return dialogEvent;
    }
    public DialogMoiBan getDialogMoiBan()
    {
        dialogMoiBan = (DialogMoiBan)getDialog(dialogMoiBan, prefab_moiban);
        return dialogMoiBan;
    }
    public DialogThayAvatar getDialogThayAvatar()
    {
        dialogThayAvatar = (DialogThayAvatar)getDialog(dialogThayAvatar, prefab_thayavatar);
        return dialogThayAvatar;
    }
    public DialogLuatChoi getDialogLuatChoi()
    {
        dialogLuatChoi = (DialogLuatChoi)getDialog(dialogLuatChoi, prefab_luatchoi);
        return dialogLuatChoi;
    }
    public DialogBXH getDialogBXH()
    {
        dialogBXH = (DialogBXH)getDialog(dialogBXH, prefab_BXH);
        return dialogBXH;
    }
    public DialogLichSu getDialogLichSu()
    {
        // Takes its prefab from the prefab_LicSu field.
        dialogLichSu = (DialogLichSu)getDialog(dialogLichSu, prefab_LicSu);
        return dialogLichSu;
    }
    public MiniPoker getMiniPoker()
    {
        miniPoker = (MiniPoker)getDialog(miniPoker, prefab_miniPoker);
        return miniPoker;
    }
    public DialogRutTien getDialogRutTien()
    {
        dialogRutTien = (DialogRutTien)getDialog(dialogRutTien, prefab_RutTien);
        return dialogRutTien;
    }
    public TrungPhucSinh getTrungPhucSinh()
    {
        trungPhucSinh = (TrungPhucSinh)getDialog(trungPhucSinh, prefab_trungPhucSinh);
        return trungPhucSinh;
    }
    public DialogChonDongCuoc getDialogChonDongCuoc()
    {
        // Takes its prefab from the prefab_chonDong field.
        dialogChonDongCuoc = (DialogChonDongCuoc)getDialog(dialogChonDongCuoc, prefab_chonDong);
        return dialogChonDongCuoc;
    }
    public QuaySo getQuaySo()
    {
        quaySo = (QuaySo)getDialog(quaySo, prefab_quaySo);
        return quaySo;
    }
}
