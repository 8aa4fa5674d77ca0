/*
 * Adds the baoxam phase to the shared Sam/TLMN controller. onHoiBaoXam opens the phase: it sets
 * isTurnBaoSam, shows the icon and its countdown, and shows the declare and cancel buttons.
 * runUpdate drains the countdown fill each frame. A click sends baoxam(1) or baoxam(0) and hides
 * the buttons. onNickBaoXam moves the icon onto the declaring player and hands them the turn. The
 * first setTurnToPlayer while the phase is open closes it, keeping the icon only when someone
 * declared.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SamController : SamTLMNController
{
    public Button buttonBaoSam, buttonHuyBaoSam;
    public Image baoSamIcon, baoSamCountdown;
    public bool isTurnBaoSam;

    /// <summary>
    /// The icon's scene position is captured in initCasino and restored at the start of every new
    /// game.
    /// </summary>
    private Vector3 baoSamIconPosition;

    /// <summary>
    /// These fields hold the wall-clock start of the baoxam countdown and its length in seconds.
    /// </summary>
    private DateTime timeStartCountdown;
    private float countDownDuration;

    public override void runUpdate()
    {
        base.runUpdate();
        HandleCountdown();
    }

    private void HandleCountdown()
    {
        // The countdown advances only while its image is active, so hiding the image also stops
        // the updates.
        if (baoSamCountdown.gameObject.activeSelf)
        {
            float elapsed = (float)(DateTime.Now - timeStartCountdown).TotalMilliseconds / 1000f;
            if (elapsed < countDownDuration)
            {
                // For example, a duration of 10 and 4 seconds elapsed leave a fill of 0.6.
                float percent = elapsed / countDownDuration;
                baoSamCountdown.fillAmount = 1 - percent;
            }
            else
            {
                // Hiding the countdown here does not clear isTurnBaoSam, so the buttons stay until
                // a turn is set or a click is made.
                baoSamCountdown.gameObject.SetActive(false);
            }
        }
    }

    public override void initCasino()
    {
        base.initCasino();
        baoSamIconPosition = baoSamIcon.transform.position;
    }

    public override void InitNewGame()
    {
        base.InitNewGame();
        baoSamIcon.gameObject.SetActive(false);
        baoSamIcon.transform.localScale = new Vector3(1, 1, 1);
        setBaoSamIconPosition();
        isTurnBaoSam = false;
    }

    public override void OnClearBoardSuccess()
    {
        base.OnClearBoardSuccess();
        baoSamIcon.gameObject.SetActive(false);
    }

    public override void InfoCardPlayerInTbl(OnInfoPlayer data)
    {
        base.InfoCardPlayerInTbl(data);
        // In table info, a nonzero time means the phase is still open. Otherwise a declared nick
        // puts the icon on that player.
        if (data.timebaoxam != 0)
        {
            onHoiBaoXam(data.timebaoxam);
        }else if (data.nickbaoxam != string.Empty)
        {
            setBaoSamIconToPlayer(data.nickbaoxam);
        }
    }

    public override void OnInfoMe(OnInfoMe data)
    {
        base.OnInfoMe(data);
        // If the phase is already open when the player's own info arrives, the buttons are shown
        // again.
        if (isTurnBaoSam)
        {
            enableBaoSamButton(true);
        }
    }

    public override void clickOnButton(string button)
    {
        base.clickOnButton(button);
        // Any other button name returns before the baoxam buttons are hidden.
        switch (button)
        {
            case "baoxam":
                SendData.baoxam(1);
                break;
            case "huybaoxam":
                SendData.baoxam(0);
                break;
            default:
                return;
        }
        enableBaoSamButton(false);
    }

    public override void setTurnToPlayer(string nick, int time, int moneyCuoc)
    {
        base.setTurnToPlayer(nick, time, moneyCuoc);
        // The first turn after the phase closes it. The icon stays only if playerBaoSam was set by
        // a declaration.
        if (isTurnBaoSam)
        {
            isTurnBaoSam = false;
            baoSamIcon.gameObject.SetActive(playerBaoSam != null);
            baoSamCountdown.gameObject.SetActive(false);
            // isTurnBaoSam is already false here, so this call hides both buttons.
            enableBaoSamButton(true);
        }
    }

    public void onHoiBaoXam(int time)
    {
        isTurnBaoSam = true;
        baoSamIcon.gameObject.SetActive(true);
        // The icon is clickable only during the phase, and setBaoSamIconToPlayer disables it
        // again.
        baoSamIcon.GetComponent<Button>().interactable = true;
        baoSamCountdown.gameObject.SetActive(true);
        timeStartCountdown = DateTime.Now;
        // time is read as seconds, matching how HandleCountdown measures elapsed time.
        countDownDuration = time;
        enableBaoSamButton(true);
    }

    public void onNickBaoXam(string name)
    {
        setBaoSamIconToPlayer(name);
        // Passing the turn here also closes the phase through the override above when it is still
        // open.
        setTurnToPlayer(name, 0, 0);
    }

    public void setBaoSamIconToPlayer(string name)
    {
        playerBaoSam = getPlayer(name);
        Vector3 icon_position = playerBaoSam.transform.position;
        // For the local player, the icon goes to the playing position rather than the seat
        // transform.
        if (playerBaoSam.isMyPlayer()) { icon_position = myPlayerPositionPlaying.position; }
        // The scale makes the icon three quarters of the avatar's displayed width. An avatar width
        // of 100, player scale 1 and icon width 50 give 100 × 1 / 50 × 3/4 = 1.5.
        float scale = playerBaoSam.commonPlayer.imageAvatar.GetComponent<RectTransform>().rect.width * playerBaoSam.transform.localScale.x / baoSamIcon.GetComponent<RectTransform>().rect.width * 3 / 4;
        baoSamIcon.GetComponent<Button>().interactable = false;
        // An icon that is already visible animates to the player over 0.3s, while a hidden one
        // snaps into place.
        if (baoSamIcon.gameObject.activeSelf)
        {
            baoSamIcon.transform.DOScale(scale, 0.3f);
            baoSamIcon.transform.DOMove(icon_position, 0.3f);
        }
        else
        {
            baoSamIcon.gameObject.SetActive(true);
            baoSamIcon.transform.position = icon_position;
            baoSamIcon.transform.localScale = new Vector3(scale, scale, scale);
        }
    }

    public void enableBaoSamButton(bool enable = true)
    {
        // The buttons never appear unless the local player is in the match.
        if (!myPlayerInMatch)
            return;
        // The buttons show only while the phase is open, whatever the caller requests.
        enable = enable && isTurnBaoSam;
        buttonBaoSam.gameObject.SetActive(enable);
        buttonHuyBaoSam.gameObject.SetActive(enable);
    }

    public void setBaoSamIconPosition()
    {
        baoSamIcon.transform.position = baoSamIconPosition;
    }
}
