/*
 * Holds one seat's game state (position, sit/play/fold flags, hand, card objects) and pushes it to
 * the CommonPlayer view. CreateInfoPlayer fills the seat from a PlayerInfo, setExit empties it,
 * and resetData clears per-round state. StartCountdown starts a turn timer that Update advances
 * from wall-clock time until StopCountdown. Fold and result badges, card-type images and money
 * texts are created under the shared PlayerState transform and faded with DOTween. Images are
 * recorded in stateImage so resetData can destroy any that are still alive.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static CasinoController;

public class Player : MonoBehaviour
{
    public Transform playerState;

    public int pos;
    /// <summary>
    /// SetPlayerStateFold and SetPlayerStateLung set isFold and isLung; resetData clears them.
    /// </summary>
    public bool isSit, isPlaying, isFold, isLung;
    public int cardNumber, currentRoundMoney;
    public Hand hand;
    public HandType cardType;
    public PlayerInfo playerInfo = new PlayerInfo();
    public List<GameObject> cardObjects = new List<GameObject>();

    /// <summary>
    /// This is true only between StartCountdown and StopCountdown, and Update advances the timer
    /// only while it is set.
    /// </summary>
    private bool isTurns;
    [HideInInspector]
    public CasinoController casino;
    /// <summary>
    /// These fields hold the time the turn reached this client, the full turn length and the
    /// seconds left at that moment, all in seconds.
    /// </summary>
    private DateTime timeReceiveTurn;
    private float timerTurnTable;
    private float duration;
    [HideInInspector]
    public CommonPlayer commonPlayer;
    public Image currentStateImage;
    public GameObject currentMoneyText;
    /// <summary>
    /// Tracks every image made by SetPlayerState and CreateCardTypeText, so resetData can destroy
    /// those not yet faded out.
    /// </summary>
    private List<Image> stateImage = new List<Image>();

    // Use this for initialization
    private void Awake()
    {
        // Awake resolves the casino, the view and the PlayerState container before Start calls
        // initPlayer, whose resetData already uses commonPlayer.
        casino = FindObjectOfType<CasinoController>();
        commonPlayer = GetComponentInChildren<CommonPlayer>();
        playerState = GameObject.FindGameObjectWithTag("PlayerState").transform;
    }

    private void Start()
    {
        initPlayer();
    }

    public virtual void initPlayer()
    {
        resetData();
    }

    // Update is called once per frame
    private void Update()
    {
        if (isTurns)
        {
            float elapsed = (float)(DateTime.Now - timeReceiveTurn).TotalMilliseconds / 1000f;
            if (elapsed < duration)
            {
                // This is the fraction of the whole turn used, counting time that was already gone
                // before the countdown started. For example, timerTurnTable 20, duration 10 and
                // elapsed 2 give (2+20-10)/20 = 0.6, so the timer shows 0.4.
                float percent = (elapsed + this.timerTurnTable - duration) / this.timerTurnTable;
                // The countdown sound plays only for the local seat, once more than three quarters
                // of the turn has passed.
                if(isMyPlayer() && percent > 0.75f && GameController.Instance())   
                {
                    GameController.Instance().audioManager.startIfNotPlaying(AudioManager.AUDIO_TYPE.COUNT_DOWN);
                }
                commonPlayer.timer.gameObject.SetActive(true);
                commonPlayer.timer.setPercent(1 - percent);
            }
            else
            {
                // When the remaining duration runs out, the countdown stops and the timer is
                // hidden.
                StopCountdown();
            }
        }
    }

    public void StartCountdown(float timerTurnTable, float duration = 0f)
    {
        isTurns = true;
        this.timerTurnTable = timerTurnTable;
        // A duration of 0 means a full turn. For example, StartCountdown(15) gives duration 15, so
        // percent starts at 0.
        if (duration == 0f)
            duration = timerTurnTable;
        this.duration = duration;
        this.timeReceiveTurn = DateTime.Now;
        commonPlayer.timer.gameObject.SetActive(true);
    }

    public void StopCountdown()
    {
        isTurns = false;
        // Instance() can be null here, and the guard skips the audio stop in that case.
        if (GameController.Instance() != null)
        {
            GameController.Instance().audioManager.stopAudio(AudioManager.AUDIO_TYPE.COUNT_DOWN);
        }
        commonPlayer.timer.gameObject.SetActive(false);
    }

    public virtual void resetData()
    {
        cardObjects.Clear();
        cardNumber = 0;
        isFold = false;
        isLung = false;
        hand = null;
        if (gameObject != null)
        {
            if (commonPlayer.winEffect != null && commonPlayer.winEffect.gameObject != null)
            {
                commonPlayer.winEffect.gameObject.SetActive(false);
            }
            // Images that were already faded and destroyed compare equal to null in Unity, so the
            // checks skip them.
            for (int i = 0; i < stateImage.Count; i++)
            {
                if (stateImage[i] != null && stateImage[i].gameObject != null)
                {
                    Destroy(stateImage[i].gameObject);
                }
            }
        }
        stateImage.Clear();
        currentStateImage = null;
        // The countdown also stops here, so setExit and initPlayer never leave a running timer.
        StopCountdown();
    }

    public void setExit()
    {
        isSit = false;
        commonPlayer.body.SetActive(false);
        commonPlayer.invite.SetActive(true);

        resetData();
    }

    public bool isMyPlayer()
    {
        // Seat position 0 is treated as the local player, which gates the countdown sound and the
        // kick option.
        return pos == 0;
    }

    public void CreateInfoPlayer(PlayerInfo pl)
    {
        // The setters below write back into this same PlayerInfo, which keeps the data and the UI
        // in step.
        this.playerInfo = pl;

        commonPlayer.body.SetActive(true);
        commonPlayer.invite.SetActive(false);
        setAvatar(pl.url_avatar, pl.gender);
        commonPlayer.textName.text = pl.full_name;
        setMoney(pl.folowMoney);
        setMaster(pl.isMaster);
        setReady(pl.isReady);
        setInvite(pl.isVisibleInvite);
        isSit = true;
    }

    public void setInvite(bool isVisibleInvite)
    {
        commonPlayer.invite.SetActive(isVisibleInvite);
    }

    public void setMaster(bool isMaster)
    {
        this.playerInfo.isMaster = isMaster;
        this.commonPlayer.imageMaster.gameObject.SetActive(isMaster);
    }

    public void setReady(bool isReady)
    {
        this.playerInfo.isReady = isReady;
        this.commonPlayer.imageReady.gameObject.SetActive(isReady);
    }

    public void setMoney(int folowMoney)
    {
        this.playerInfo.folowMoney = folowMoney;
        this.commonPlayer.textMoney.text = FormatUtil.formatMoneyDetail(folowMoney);
    }

    private void setAvatar(string url, int gender)
    {
        // The sprite is chosen by gender. For example, gender 0 loads SpritePath.AVATAR + "1".
        commonPlayer.imageAvatar.overrideSprite = Resources.Load<Sprite>(SpritePath.AVATAR + (gender + 1));
    }

    #region action

    public void SetPlayerStateFold()
    {
        isFold = true;
        // The fold badge starts 50 units below the seat, scaled by CONST.RATIO, rises 80 units
        // over 0.5s, and fades after a 1s delay.
        SetPlayerState(SpritePath.ACTION_UPBO, true, -50, 80f);
    }

    public void SetPlayerStateLung()
    {
        isLung = true;
        // The lung badge neither moves nor fades. It stays until resetData or the no-argument
        // SetPlayerState removes it.
        SetPlayerState(SpritePath.MAUBINH_LUNG, false, 0, 0);
    }

    public void SetPlayerState()
    {
        // This removes only the latest state image, and leaves its entry in stateImage for
        // resetData to skip.
        if (currentStateImage != null && currentStateImage.gameObject != null)
        {
            Destroy(currentStateImage.gameObject);
        }
    }

    public void SetPlayerState(string resource, bool fadeOut = true, float positionY = -50, float tweenYTo = 80f)
    {
        Image img = createImage(resource);
        Vector3 initPosition = img.transform.position;
        // A zero offset or a zero tween target leaves the image where createImage placed it.
        if (positionY != 0)
        {
            initPosition.y += positionY * CONST.RATIO;
            img.transform.position = initPosition;
        }
        if (tweenYTo != 0)
            img.transform.DOMoveY(initPosition.y + tweenYTo * CONST.RATIO, 0.5f);
        currentStateImage = img;
        stateImage.Add(img);
        if (fadeOut)
            FadeOutAndDestroy(img, 1, 0.5f);
    }

    public void StartWinEffect()
    {
        this.commonPlayer.winEffect.gameObject.SetActive(true);
    }

    public Image CreateCardTypeText(string resource, float scaleTweenTime = 0.5f, float duration = 5f)
    {
        return CreateCardTypeText(resource, Vector3.zero, scaleTweenTime, duration);
    }

    public Image CreateCardTypeText(string resource, Vector3 position, float scaleTweenTime, float duration)
    {
        Image img = this.createImage(resource, position);
        // Starting at scale zero makes the image pop in to full size over scaleTweenTime.
        img.transform.localScale = Vector3.zero;
        img.transform.DOScale(1, scaleTweenTime);
        stateImage.Add(img);
        // Here duration is the delay before the 0.5s fade. With the defaults, the image stays 5s
        // before it fades.
        FadeOutAndDestroy(img, duration);
        return img;
    }

    public void FadeOutAndDestroy(Image img, float delay = 0f, float duration = 0.5f)
    {
        Tweener tween = img.DOFade(0, duration);
        if (delay != 0)
            tween.SetDelay(delay);
        tween.OnComplete(() =>
        {
            Destroy(img.gameObject);
        });
    }

    public Image createImage(string resource)
    {
        return createImage(resource, Vector3.zero);
    }

    public Image createImage(string resource, Vector3 initPosition)
    {
        GameObject go = new GameObject();
        go.AddComponent<Image>();

        // Setting the parent to the body first makes localPosition relative to the seat. SetParent
        // to playerState then keeps that world position, so the image appears over the seat but
        // lives in the shared container.
        go.transform.SetParent(this.commonPlayer.body.transform);

        Image img = go.GetComponent<Image>();
        img.overrideSprite = Resources.Load<Sprite>(resource);
        img.SetNativeSize();
        img.transform.localScale = Vector3.one;
        img.transform.localPosition = initPosition;
        img.transform.SetParent(playerState);

        // Newly added images would cover money texts, so the texts are moved back on top.
        bringMoneyToFront();
        return img;
    }

    /**
         * THIS IS NOT AN EFFECT -> JUST SHOW A TEXT
         */

    public GameObject createText(GameObject prefab)
    {
        GameObject obj = Instantiate(prefab);
        obj.transform.SetParent(this.commonPlayer.body.transform);
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.SetParent(playerState);
        return obj;
    }

    public void createCustomCardTypeText(string message, GameObject prefab)
    {
        GameObject obj = createText(prefab);
        obj.GetComponent<TextEffCustom>().startEff(message);
    }

    public void createMoneyText(int money, GameObject prefab)
    {
        if (money == 0) return;
        // For example, -1500 gives "- " followed by formatMoney(1500), and the text is coloured
        // white.
        string message = (money > 0 ? "+" : "-") + " " + FormatUtil.formatMoney(Mathf.Abs(money));

        // Only one money text per seat is kept, and a new one replaces the previous one.
        if (currentMoneyText != null) Destroy(currentMoneyText);
        GameObject obj = createText(prefab);
        obj.GetComponentInChildren<Text>().color = (money > 0 ? Color.yellow : Color.white);
        obj.GetComponent<TextEff>().startEff(message);
        currentMoneyText = obj;
    }

    public void bringMoneyToFront()
    {
        // Matching children are gathered before they are moved, because SetAsLastSibling while
        // walking by index would shift the indices.
        List<Transform> texts = new List<Transform>();
        for (int i = 0; i < playerState.childCount; i++)
        {
            Transform t = playerState.GetChild(i);
            if (t.GetComponent<TextEff>() != null)
                texts.Add(t);
        }
        // In UI ordering, later siblings are drawn on top, so every TextEff ends above the state
        // images.
        for (int i = 0; i < texts.Count; i++)
            texts[i].SetAsLastSibling();

    }
    #endregion

    public void setTextChat(string msg)
    {
        // An empty message is ignored, so no empty chat bubble appears.
        if (msg.Length == 0)
            return;
        commonPlayer.chat.setTextChat(msg);
    }
}
