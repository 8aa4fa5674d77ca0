/*
 * Shows one card and forwards the pointer events on it. Init readies an object for reuse: it is
 * set face down, with events off and no callbacks. SetCard stores the id and redraws at once only
 * if the face is already up, and ForceFaceUp picks the sprite by card type. Each pointer event
 * passes this GameObject to its stored callback, but only after EnableEvents(true).
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// One card object of a CardGroup; OnClick and the drag methods are the pointer events wired to it
public class CommonCard : MonoBehaviour
{
    public Image spriteCard;
    public Image imageSelect;
    public int cardId;
    public string faceState;
    public bool cardUnset, selected, cardToggling;
    public Vector2 originalPosition, destinationPosition;
    public Tweener moveTween, rotateTween;
    public CardGroup.CallbackWithCardObj onBeginDragFunction, onEndDragFunction, onDragFunction, callbackDisappear, eventFunction;
    private int cardType;
    private bool eventsEnabled;

    public void Init(int cardType)
    {
        this.cardType = cardType;
        cardUnset = true;
        selected = cardToggling = false;
        originalPosition = destinationPosition = Vector2.zero;
        onBeginDragFunction = onEndDragFunction = onDragFunction = callbackDisappear = eventFunction = null;
        EnableEvents(false);
        FaceDown(null);
        HideBlur();
        imageSelect.gameObject.SetActive(false);
    }

    public void SetScale(float scale)
    {
        transform.localScale = new Vector3(scale, scale, 1);
    }

    public void SetCard(int cardId)
    {
        this.cardId = cardId;
        cardUnset = false;
        // A face-down card keeps its back sprite until FaceUp is called.
        if (faceState == "up") ForceFaceUp();
    }

    public void FaceUp(TweenCallback callback = null)
    {
        ForceFaceUp();
        if (callback != null) callback();
    }

    public void FaceDown(TweenCallback callback)
    {
        faceState = "down";
        spriteCard.sprite = Resources.Load<Sprite>(SpritePath.CARD_ALL + "_back");
        if (callback != null) callback();
    }

    // the sheet is in suit order, A to K; cardType 0 counts ids from A, the others from 3
    public void ForceFaceUp()
    {
        // Until SetCard runs, the card stays on its back and faceState is left unchanged.
        if (cardUnset) return;
        faceState = "up";
        // In cardType 1, id 11 (A) gives (11 + 2) % 13 = 0 and id 0 (the 3) gives 2, which are the
        // sheet's A and 3 of that suit.
        int face = cardType == 0 ? cardId % 13 : (cardId % 13 + 2) % 13;
        // Chắn (cardType 2) has a face per 4 copies
        spriteCard.sprite = Resources.Load<Sprite>(SpritePath.CARD_ALL + "_" + (cardType == 2 ? "chan" + cardId / 4 : (cardId / 13 * 13 + face).ToString()));
    }

    public void SetCardBlur()
    {
        spriteCard.color = new Color(0.5f, 0.5f, 0.5f);
    }

    public void HideBlur()
    {
        spriteCard.color = Color.white;
    }

    public void SetCardSelect()
    {
        imageSelect.sprite = Resources.Load<Sprite>(SpritePath.CARD_SELECT);
        imageSelect.gameObject.SetActive(true);
    }

    public void FadeOut()
    {
        // Leaves the image at alpha 0; Init's HideBlur brings it back to opaque white.
        spriteCard.DOFade(0, 0.3f).OnComplete(() => gameObject.SetActive(false));
    }

    public void EnableEvents(bool enable)
    {
        eventsEnabled = enable;
    }

    public void OnClick()
    {
        fire(eventFunction);
    }

    public void OnBeginDrag()
    {
        fire(onBeginDragFunction);
    }

    public void OnDrag()
    {
        fire(onDragFunction);
    }

    public void OnEndDrag()
    {
        fire(onEndDragFunction);
    }

    private void fire(CardGroup.CallbackWithCardObj fn)
    {
        // With events off or no callback set, the event is dropped.
        if (eventsEnabled && fn != null) fn(gameObject);
    }
}
