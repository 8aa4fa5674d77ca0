/*
 * Acts as the persistent root object of the game. It exposes itself as a static instance and holds
 * references to the mini-game, fading, audio, dialog and screen managers. Every frame it pumps the
 * network utility and routes the Escape key, giving open dialogs the first chance to handle it
 * before the current screen does. It also offers static helpers for tweening money labels, reading
 * the device identifier and opening an SMS composer.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public MiniGame miniGame;
    public Fading fading;
    public AudioManager audioManager;
    public DialogManager dialogManager;
    public ScreenManager screenManager;
    private static GameController _instance;
    public string linkShare = string.Empty;

    public int gameID = -1;

    /// <summary>
    /// Returns null until Awake has run on the scene's GameController.
    /// </summary>
    public static GameController Instance()
    {
        return _instance;
    }

    void Awake()
    {
        new ListernerServer(this);
        _instance = this;
    }

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Keeps this object, and with it the manager references, alive across scene loads.
        DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    void Update()
    {
        NetworkUtil.GI().update();
        backButtonHandle();
    }

    public void Test(string a)
    {
        dialogManager.getDialogConfirm().OnShow("Open Login Scene", () => OpenStage(ScreenManager.StateGame.LOGIN));
    }

    public void OpenStage(ScreenManager.StateGame stateGame)
    {
        screenManager.OpenStage(stateGame);
    }

    public void OnApplicationQuit()
    {
        Debug.Log("OnApplicationQuit");
        NetworkUtil.GI().close();
    }

    public void OnApplicationPause(bool pause)
    {
        Debug.Log("OnApplicationPause: " + pause);
    }

    /// <summary>
    /// A room table list is delivered to the room screen when one is registered. Otherwise, outside
    /// the menu, a waiting dialog is shown and a fresh room update is requested.
    /// </summary>
    public void SetListTable(List<TableItem> listTable)
    {
        if (screenManager.room != null)
        {
            screenManager.room.SetListTable(listTable);
        }
        else if (screenManager.stateGame != ScreenManager.StateGame.MENU)
        {
            dialogManager.getDialogWaiting().OnShow();
            SendData.onUpdateRoom();
        }
    }

    public static void tweenNumber(int from, int to, Text text)
    {
        // Animates the captured local from toward to over 1.5 seconds. The label is rewritten with
        // the formatted value on each tween update.
        DOTween.To(() => from, x => from = x, to, 1.5f).OnUpdate(() => { text.text = FormatUtil.formatMoneyDetailNoUnit(from); });
    }

    public static string getImei()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public static void sendSMS(string syntax, string port)
    {
        // The port becomes the SMS recipient and the syntax becomes the message body.
        Application.OpenURL(String.Format("sms:{0}?addresses={1}&body={2}", port, String.Empty, syntax));
    }

    public void comingSoonAlert()
    {
        // When exchange is turned off, only an information notice is shown. Otherwise the confirm
        // button opens the full game's link.
        if (InfoGame.storeConfig.offDoiTHuong())
        {
            dialogManager.getDialogConfirm().OnShow("Chức năng này đang hoàn thiện!");
        }
        else
        {
            dialogManager.getDialogConfirm().OnShow("Chức năng này đang hoàn thiện, ấn ĐỒNG Ý để tải phiên bản đầy đủ của game.", () => Application.OpenURL(InfoGame.linkGame));
        }
    }

    private void backButtonHandle()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
        {
            return;
        }

        // Dialogs consume the Escape press first; the screen manager handles it only when no
        // dialog did.
        bool isBackPress = dialogManager.backButtonHandle();
        if (!isBackPress)
        {
            screenManager.backButtonHandle();
        }
    }
}
