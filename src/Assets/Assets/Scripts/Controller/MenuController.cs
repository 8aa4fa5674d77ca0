/*
 * Runs the main menu screen. It scrolls a notification banner leftward every frame and refills it
 * from the game's alert queue once it has left the screen. It also opens the gift-exchange and
 * event dialogs. Awake registers the controller with the screen manager. initStoreConfig shows or
 * hides the exchange button according to the store configuration.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuController : StageController
{
    public RectTransform rect;
    public Text text;
    public ContentSizeFitter sizefitter;
    public Button buttonDoiThuong;

    void Awake()
    {
        GameController.Instance().screenManager.menu = this;
    }

    void Update()
    {
        Vector3 pos = rect.anchoredPosition;
        // The banner has fully left the viewport once its x is below its negative width; with a
        // width of 400, x = -401 qualifies.
        if (pos.x < -rect.rect.width)
        {
            string showText = InfoGame.alertInfo.getAlertMessView();
            // If no message is waiting, the position is left unchanged, so this check repeats
            // every frame until one arrives.
            if (showText.Length != 0)
            {
                setTextNoti(showText);
                // Restart the banner from the right side, at x = 580.
                pos.x = 580;
            }
            rect.anchoredPosition = pos;
        }
        else
        {
            // Moves 70 units per second whatever the frame rate, because the step is scaled by the
            // frame time.
            pos.x -= 70 * Time.deltaTime;
            rect.anchoredPosition = pos;
        }
    }

    public override void initStage()
    {
        base.initStage();
    }

    public void setTextNoti(string _text)
    {
        text.text = _text;
        sizefitter.SetLayoutHorizontal();
    }

    public void clickDoiThuong()
    {
        // An empty gift list means nothing has been loaded yet, so the list is requested from the
        // server and a waiting dialog is shown instead.
        if (InfoGame.listGift.Count == 0)
        {
            SendData.onGetInfoGift();
            gameController.dialogManager.getDialogWaiting().OnShow();
        }
        else
        {
            gameController.dialogManager.getDialogDoiThuong().OnShow();
        }
    }

    public void clickEvent()
    {
        gameController.dialogManager.getDialogEvent().OnShow();
    }

    public override void initStoreConfig()
    {
        base.initStoreConfig();
        if (InfoGame.storeConfig.offDoiTHuong())
        {

            buttonDoiThuong.gameObject.SetActive(false);
        }
        else
        {
            buttonDoiThuong.gameObject.SetActive(true);
        }
    }
}
