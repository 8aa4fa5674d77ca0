/*
 * Shows a poker chip whose open state has its background and amount text scaled up with the coin
 * icon slid left, and whose closed state shrinks them and centres the icon, all animated with
 * DOTween. setType loads the coin sprite, and setValue stores the amount and writes it formatted.
 * reOpen closes the chip, then applies the new value and type and reopens it once the closing icon
 * move ends. Pressing A toggles the state.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Chip : MonoBehaviour {
    public Image background;
    public Image coinImage;
    public Text moneyText;

    public Tweener moveTween, bgTween, iconTween, textTween;

    public bool isOpen;
    public int coinType;
    public int value;
    Vector3 coinStartPosition;

    float tweenDuration = 0.1f;
    // Use this for initialization
    void Start () {
        // The icon's open offset is 40% of the background width left of centre; until Start runs
        // it is Vector3.zero, so both states would centre the icon.
        coinStartPosition = new Vector3(-background.transform.GetComponent<RectTransform>().rect.width * 0.4f, 0);
    }
	
    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.A))
        {
            toggle();
        }
    }

    public void setType(int type)
    {
        coinType = type;
        // The sprite suffix is type + 1, so type 0 loads COIN_SPRITE followed by 1.
        coinImage.sprite = Resources.Load<Sprite>(SpritePath.COIN_SPRITE + (type + 1));
    }
    public void setText(string text)
    {
        moneyText.text = text;
    }

    public void setValue(int value)
    {
        this.value = value;
        moneyText.text = FormatUtil.formatMoney(value);
    }

    public void setTextAndType(string text, int type)
    {
        setText(text);
        setType(type);
    }

    public void setValueAndType(int value, int type)
    {
        setValue(value);
        setType(type);
    }

    public void reOpen(int value, int type)
    {
        // A zero value means no amount is shown yet, so the new one is applied at once with no
        // animation.
        if(this.value == 0)
        {
            setValueAndType(value, type);
            return;
        }
        close();
        // close() has just replaced iconTween, so this callback runs after the closing move
        // finishes.
        iconTween.OnComplete(() => {
            setValueAndType(value, type);
            open();
        });
    }
    public void open()
    {
        toggle(true);
    }

    public void close()
    {
        toggle(false);
    }

    public void toggle()
    {
        toggle(!isOpen);
    }

    public void toggle(bool enable)
    {
        // Killing running tweens keeps an earlier animation from driving the same transforms
        // alongside the new one.
        stopTween();
        isOpen = enable;

        // The transforms jump to the opposite state first, then tween to the target over
        // tweenDuration.
        coinImage.transform.localPosition = enable ? Vector3.zero : coinStartPosition;
        background.transform.localScale = enable ? Vector3.zero : Vector3.one;
        moneyText.transform.localScale = background.transform.localScale;

        Vector3 toPosition = enable ? coinStartPosition : Vector3.zero;
        Vector3 toScale = enable ? Vector3.one : Vector3.zero;

        bgTween = background.transform.DOScale(toScale, tweenDuration);
        textTween = moneyText.transform.DOScale(toScale, tweenDuration);
        iconTween = coinImage.transform.DOLocalMove(toPosition, tweenDuration);

    }

    public void stopTween()
    {
        if (bgTween != null && bgTween.IsPlaying())
        {
            bgTween.Kill();
        }
        if (iconTween != null && iconTween.IsPlaying())
        {
            iconTween.Kill();
        }
        if (textTween != null && textTween.IsPlaying())
        {
            textTween.Kill();
        }
    }
}
