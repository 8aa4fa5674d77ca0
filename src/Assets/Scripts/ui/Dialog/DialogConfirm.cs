/*
 * Shows a message dialog with up to three buttons and runs an optional callback when OK is
 * pressed. Every OnShow overload first calls the one-argument OnShow, which clears the callback
 * and resets the layout. The other overloads then set the callback and choose which buttons are
 * visible. The second cancel button hides the dialog and sets a global refusal flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DialogConfirm : MyDialogs
{

    public Button buttonOK;
    public Button buttonCancel;
    public Button buttonCancel2;
    public Text text;
    public CallBack onClickOK;
    public RectTransform rectTransform;

    public delegate void CallBack();

    void Start()
    {
        buttonCancel2.onClick.AddListener(() =>
        {
            OnHide();
            InfoGame.isTuChoiAll = true;
        });
    }

    void Update()
    {

    }

    public void OnShowDCN(String contain, CallBack clickOK)
    {
        OnShow(contain);
        this.onClickOK = clickOK;
        this.buttonOK.gameObject.SetActive(true);
        this.buttonCancel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears onClickOK and resets the layout to type 0. It leaves the OK and Cancel button
    /// visibility as the last call set it.
    /// </summary>
    public void OnShow(String contain)
    {
        base.OnShow();
        this.onClickOK = null;
        this.text.text = contain;
        setType(0);
    }

    public void OnShow(String contain, CallBack clickOK)
    {
        // Must run before the callback is assigned, because it sets onClickOK to null.
        OnShow(contain);
        this.onClickOK = clickOK;
        this.buttonOK.gameObject.SetActive(true);
        this.buttonCancel.gameObject.SetActive(true);
    }

    public void onClickButtonOK()
    {
        // Hiding runs before the callback, so a callback that reopens this dialog is not undone.
        OnHide();
        if (onClickOK != null)
            onClickOK();
    }

    public void setType(int type)
    {
        Vector3 pos = rectTransform.anchoredPosition;
        if (type == 0)
        {
            //OK CANCEL
            buttonCancel2.gameObject.SetActive(false);
            pos.x = 0;
        }
        else
        {
            buttonCancel2.gameObject.SetActive(true);
            // For example, a width of 400 gives x = 210, shifting the panel right of centre.
            pos.x = rectTransform.rect.width / 2 + 10;
        }
        rectTransform.anchoredPosition = pos;
    }
}
