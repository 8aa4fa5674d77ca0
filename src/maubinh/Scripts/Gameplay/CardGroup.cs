/*
 * Manages the card GameObjects of one table area. It takes cards from a pool or instantiates the
 * prefab, keeps a map from card id to object, and places, tweens, flips, blurs, selects and hides
 * cards with DOTween. Most per-card operations go through SetCardsFn and SetCardFn, which turn ids
 * into live objects through GetCardObjFromCardId and skip ids that have no object. Positioning
 * goes through SetCardPosition, which either snaps a card at once or hands it to MoveCardTo for a
 * timed tween. Both record originalPosition and destinationPosition on the card, and drag swapping
 * and up/down toggling read those values back. Clear deactivates every card into the pool and
 * empties the id map so later deals can reuse the objects.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using static CONST;
using static Hand;

public class CardGroup : MonoBehaviour
{
    /// <summary>
    /// Callback shape used by every SetCardsFn variant: the resolved card object plus its position
    /// in the iterated collection.
    /// </summary>
    public delegate void CallbackWithCardObj(GameObject cardObj = null, int index = 0);

    /// <summary>
    /// Prefab instantiated by CreateCardObj only when cardObjectsPool is empty.
    /// </summary>
    public GameObject cardCommonPrefab;

    /// <summary>
    /// Passed to CommonCard.Init for every card this group creates or reuses.
    /// </summary>
    public int cardType;

    /// <summary>
    /// Every card object handed out by CreateCardObj, including cover cards; Clear moves all of
    /// them back into the pool.
    /// </summary>
    public List<GameObject> allCards;

    /// <summary>
    /// Cover cards created by CreateCardCover calls; emptied by removeAllCoverCard.
    /// </summary>
    public List<GameObject> coverCardList;

    /// <summary>
    /// Looked up by the keys "boardWidth" and "board" in UpdateTableCard.
    /// </summary>
    public Dictionary<string, float> CARD_SIZE;

    // Cache map of current cards with their card object
    Dictionary<int, GameObject> cardListMap = new Dictionary<int, GameObject>();

    /// <summary>
    /// Deactivated card objects waiting for reuse; CreateCardObj takes from the front of this list.
    /// </summary>
    public List<GameObject> cardObjectsPool;

    /// <summary>
    /// Card currently under the pointer during a sort drag, shown blurred as the swap target; null
    /// when no card is targeted.
    /// </summary>
    private CommonCard mauBinhSelectCardObj2;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
        }
    }

    // =======================================================GAME LOGIC FUNCTIONS=======================================================


    void CreateTest()
    {
        // Fixed sample ids dealt by this routine when the group holds no mapped cards.
        int[] cardArray = { 12, 15, 16, 17, 23, 34, 51 };


        // If cards already exist, each call flips every mapped card to the opposite face instead
        // of dealing again.
        if (cardListMap.Keys.Count > 0)
        {
            foreach (KeyValuePair<int, GameObject> card in cardListMap)
            {
                CommonCard cardObj = card.Value.GetComponent<CommonCard>();
                if (cardObj.faceState == "up")
                {
                    cardObj.FaceDown(null);
                }
                else
                {
                    cardObj.FaceUp(null);
                }
            }
        }
        else
        {
            for (int i = 0; i < cardArray.Length; i++)
            {
                // Deals each sample card from (600, 400) to a row starting at (450, 100), 30
                // apart, with each card delayed 0.1 s more than the one before it.
                CreateNewCard(i, cardArray.Length, null, cardArray[i], true, new Vector2(600f, 400f), new Vector2(450f, 100f), null, false, null, 30, .1f * i, false, .7f);
            }
        }
    }

    public void Clear()
    {
        // Cards are only deactivated and pooled, not destroyed, so CreateCardObj can hand them out
        // again.
        for (int i = 0; i < allCards.Count; i++)
        {
            GameObject cardObj = allCards[i];
            cardObj.SetActive(false);
            cardObjectsPool.Add(cardObj);
        }
        // Runs the disappear callback of each visible cover card before the list is emptied.
        removeAllCoverCard();
        allCards.Clear();
        // Emptying the map makes GetCardObjFromCardId return null for every id until SetCardId
        // maps it again.
        cardListMap.Clear();
    }


    public void CreateCardArray(Hand cards, int cardNumber, List<GameObject> cardObjects, Vector2 position, float cardMargin, bool stackCard, float scale, int[] angleArray = null, bool createCoverCard = false, TweenCallback coverCardCallback = null, bool alignCenter = false)
    {
        // A cardNumber of 0 means one card per entry in the hand; a nonzero cardNumber is used as
        // given.
        if (cardNumber == 0 && cards != null)
        {
            cardNumber = cards.Count;
        }
        bool hasCards = cards != null;
        bool hasAngle = angleArray != null && angleArray.Length > 0;
        for (int i = 0; i < cardNumber; i++)
        {
            // With no hand, each card gets id 0 and is left face down. The empty startPosition
            // makes CreateNewCard place the cards directly instead of animating them.
            CreateNewCard(i, cardNumber, cardObjects, hasCards ? cards[i].cardId : 0, hasCards, Vector2.zero, position, null, createCoverCard, coverCardCallback, cardMargin, 0, stackCard, scale, hasAngle ? angleArray[i] : 0, alignCenter);
        }
    }

    public void createSortAbleEvents(Hand playerHand, TweenCallback onHandChanged)
    {
        // Only cards of the hand that already have a live object get drag handlers, because
        // SetCardsFn skips ids with no object.
        SetCardsFn(playerHand, (cardObj, index) =>
        {
            createSortAbleEventsFn(cardObj, playerHand, onHandChanged);
        });
    }

    public void createSortAbleEventsFn(GameObject card, Hand playerHand, TweenCallback onHandChanged)
    {
        var cardObj = card.GetComponent<CommonCard>();
        cardObj.EnableEvents(true);
        // Captured by all three handlers of this card: begin-drag stores the pointer position
        // here, and drag measures the offset from it.
        Vector3 startPosition = Vector3.zero;
        cardObj.onBeginDragFunction = (cardGameObj, cardIndex) =>
        {
            // Finishes any running move on the dragged card and on the previous swap target so
            // that originalPosition matches where they sit before the new drag starts.
            stopTweenAndResetPosition(cardObj);
            stopTweenAndResetPosition(mauBinhSelectCardObj2);
            cardObj.originalPosition = cardObj.transform.position;
            startPosition = Input.mousePosition;
            // Puts the dragged card last among its siblings so it draws over the rest of the hand.
            BringCardToFront(card);
            return;
        };

        cardObj.onEndDragFunction = (cardGameObj, cardIndex) =>
        {
            if (mauBinhSelectCardObj2 != null)
            {
                // Swap: the two cards exchange their resting slots, the target animates into the
                // dragged card's old slot, and the dragged card is sent to the target's slot
                // further down.
                Vector3 oldPosition = cardObj.originalPosition;
                cardObj.originalPosition = mauBinhSelectCardObj2.originalPosition;
                mauBinhSelectCardObj2.originalPosition = oldPosition;
                mauBinhSelectCardObj2.HideBlur();
                SetCardPosition(mauBinhSelectCardObj2.gameObject, mauBinhSelectCardObj2.originalPosition, 0, 0, true, true, 0.1f);
                // The Hand order is swapped to match, so later layout by hand index follows the
                // new visual order.
                int oldIndex = playerHand.getCardIndex(cardObj.cardId);
                int newIndex = playerHand.getCardIndex(mauBinhSelectCardObj2.cardId);
                playerHand.swapTwoElement(oldIndex, newIndex);
                // Adding 2 and dividing by 5 sorts indices 0–2 into group 0, 3–7 into group 1 and
                // 8–12 into group 2. For example, swapping indices 2 and 3 gives 4/5=0 and 5/5=1,
                // so onHandChanged fires; swapping 4 and 6 does not.
                if ((oldIndex + 2) / 5 != (newIndex + 2) / 5 && onHandChanged != null)
                {
                    onHandChanged();
                }
                mauBinhSelectCardObj2 = null;
            }
            SetCardPosition(cardObj.gameObject, cardObj.originalPosition, 0, 0, true, true, 0.1f);
            // Re-sorts every card in hand order so draw order matches the new arrangement.
            BringCardsToFront(playerHand);
            return;
        };

        cardObj.onDragFunction = (cardGameObj, cardIndex) =>
        {
            // The card follows the pointer by the pointer's movement since the drag began,
            // measured from its resting slot.
            cardObj.transform.position = (Vector3)cardObj.originalPosition + Input.mousePosition - startPosition;
            for (int i = 0; i < playerHand.Count; i++)
            {
                // Scans the other cards of the hand for the first one whose hit rect contains the
                // pointer; that card becomes the swap target.
                CommonCard card1Obj = GetCardObjFromCardId(playerHand[i].cardId).GetComponent<CommonCard>();
                if (card1Obj.cardId == cardObj.cardId)
                {
                    continue;
                }
                // check whether sibling card check rect contains touch
                Rect checkRect = getCardCheckRect(card1Obj.gameObject);
                if (checkRect.Contains(Input.mousePosition))
                {
                    if (mauBinhSelectCardObj2 != null)
                    {
                        // Still over the same target, so nothing changes and the blur is not
                        // reapplied.
                        if (mauBinhSelectCardObj2.cardId == card1Obj.cardId)
                        {
                            return;
                        }
                        mauBinhSelectCardObj2.HideBlur();
                    }
                    card1Obj.SetCardBlur();
                    mauBinhSelectCardObj2 = card1Obj;
                    return;
                }
            }
            // The pointer is over no other card, so any earlier target is cleared and the drop
            // will return the card to its own slot.
            if (mauBinhSelectCardObj2 != null)
            {
                mauBinhSelectCardObj2.HideBlur();
                mauBinhSelectCardObj2 = null;
            }
        };
    }

    public Rect getCardCheckRect(GameObject cardObj)
    {
        Rect checkRect = new Rect();
        // The hit rect is the card size scaled by the object's local scale and RATIO, centred on
        // the card's position. For example, width 100, scale 0.5 and RATIO 1 give a 50-wide rect
        // from x-25 to x+25.
        checkRect.width = cardObj.transform.localScale.x * CARD_SIZE_WIDTH * RATIO;
        checkRect.height = cardObj.transform.localScale.y * CARD_SIZE_HEIGHT * RATIO;
        checkRect.x = cardObj.transform.position.x - checkRect.width / 2.0f;
        checkRect.y = cardObj.transform.position.y - checkRect.height / 2.0f;
        return checkRect;
    }

    public void stopTweenAndResetPosition(CommonCard cardObj)
    {
        // An originalPosition of zero is taken to mean the card was never placed, so it is left
        // where it is.
        if (cardObj == null || cardObj.originalPosition == Vector2.zero)
        {
            return;
        }

        if (cardObj.moveTween != null)
        {
            // Kill(true) completes the tween before killing it, so the card first jumps to the
            // tween's end.
            cardObj.moveTween.Kill(true);
        }
        cardObj.transform.position = cardObj.originalPosition;
    }

    public void SetCardArrayPosition(Hand cards, Vector2 startPosition, float cardMargin, TweenCallback callback)
    {
        SetCardsFn(cards, (cardObj, index) =>
        {
            // Lays the hand out left to right, cardMargin apart, in hand order. The callback runs
            // once per card, either after that card's tween or at once when the card is already in
            // place.
            SetCardPosition(cardObj, new Vector2(startPosition.x + cardMargin * index, startPosition.y), 0, 0, true, true, 0.1f, false, callback);
        });
    }

    public GameObject CreateCardObj(Vector2 startPosition)
    {
        GameObject cardObj;
        // Reuses the first pooled object when there is one; it must be reactivated because Clear
        // deactivated it.
        if (cardObjectsPool.Count > 0)
        {
            cardObj = cardObjectsPool[0];
            cardObj.SetActive(true);
            cardObjectsPool.Remove(cardObj);
        }
        else
        {
            cardObj = Instantiate(cardCommonPrefab, Vector3.zero, Quaternion.identity);
        }
        // Resets parent, rotation and position, because a pooled object still carries its previous
        // state.
        cardObj.transform.SetParent(gameObject.transform);
        cardObj.transform.eulerAngles = Vector3.zero;
        // z is fixed at 1, matching the z used by MoveCardTo.
        cardObj.transform.position = new Vector3(startPosition.x, startPosition.y, 1);
        CommonCard cardObject = cardObj.GetComponent<CommonCard>();
        cardObject.Init(cardType);
        allCards.Add(cardObj);
        
        return cardObj;
    }

    public void CreateNewCard(int cardIndex, int cardNumber, List<GameObject> cardObjects, int cardId, bool faceUp, Vector2 startPosition, Vector2 endPosition, TweenCallback faceUpCallback = null, bool createCoverCard = false, TweenCallback coverCardCallback = null, float cardMargin = 0, float timeDelay = 0, bool stackCard = false, float scale = 1, float angle = 0, bool alignCenter = false)
    {
        bool animate = true;
        // A zero startPosition means "no animation": the card is created at its destination and
        // snapped into place.
        if (startPosition == Vector2.zero)
        {
            animate = false;
            startPosition = endPosition;
        }
        GameObject cardObj = CreateCardObj(startPosition);
        CommonCard commonCardObj = cardObj.GetComponent<CommonCard>();
        commonCardObj.SetScale(scale);

        // Face-down cards are never given an id here, so they are not entered in cardListMap.
        if (faceUp)
        {
            SetCardId(cardObj, cardId);
        }
        if (cardObjects != null)
        {
            cardObjects.Add(cardObj);
        }

        float moveToX = endPosition.x;
        if (alignCenter)
        {
            // Centring moves the row start left by half its total span. For example, 5 cards with
            // margin 30 shift by 4*30/2 = 60, so the cards run from x-60 to x+60.
            moveToX -= (cardNumber - 1) * cardMargin / 2;
        }
        // Stacked face-down cards all share one x. The completion callback then hides every one
        // except the first, leaving a single visible pile.
        if (!stackCard || faceUp)
        {
            moveToX += cardMargin * cardIndex;
        }

        TweenCallback tweenCallback = () =>
        {
            if (!faceUp && stackCard && cardIndex > 0)
            {
                cardObj.SetActive(false);
            }
            if (createCoverCard)
            {
                // The cover card is created over the finished card, and the card underneath is
                // forced face up so lifting the cover reveals it.
                CreateCoverCard(commonCardObj, coverCardCallback);
                commonCardObj.ForceFaceUp();
            }
            if (faceUpCallback != null)
            {
                faceUpCallback();
            }
        };
        // With a cover card the card must not flip during the move; it is revealed under the cover
        // in the callback instead.
        bool faceUpNow = faceUp && !createCoverCard;
        if (animate)
        {
            MoveCardTo(cardObj, new Vector2(moveToX, endPosition.y), scale, angle, 0, timeDelay, faceUpNow, tweenCallback);
        }
        else
        {
            // When snapping, the callback is passed only if a cover card is needed. faceUpCallback
            // and the stack hiding therefore run only on the animated path.
            SetCardPosition(cardObj, new Vector2(moveToX, endPosition.y), scale, angle, faceUpNow, false, 0.1f, false, createCoverCard ? tweenCallback : null);
        }
    }

    /**
     *  Set card object with new position and orientation
     *  @param cardObj
     *  @param position
     *  @param scale
     *  @param angle
     *  @param faceUp
     *  @param useTween
     *  @param tweenTime
     *  @param skipSort
     */
    public void SetCardPosition(GameObject cardObj, Vector2 position, float scale = 0, float angle = 0, bool faceUp = true, bool useTween = true, float tweenTime = 0.1f, bool skipSort = false, TweenCallback callback = null)
    {
        CommonCard commonCardObj = cardObj.GetComponent<CommonCard>();
        // Kill(false) stops a running move where it is, without jumping to its end, so the new
        // placement starts from the card's current spot.
        if (commonCardObj.moveTween != null && commonCardObj.moveTween.IsPlaying())
        {
            commonCardObj.moveTween.Kill(false);
        }

        // A scale of 0 means keep the current scale.
        if (scale != 0)
        {
            commonCardObj.SetScale(scale);
        }

        // Cards still marked cardUnset are never flipped. useTween picks the animated flip over
        // the instant one.
        if (!commonCardObj.cardUnset && faceUp)
        {
            if (useTween)
            {
                commonCardObj.FaceUp(null);
            }
            else
            {
                commonCardObj.ForceFaceUp();
            }
        }

        float distance2move = Mathf.Sqrt((position.x - cardObj.transform.position.x) * (position.x - cardObj.transform.position.x) + (position.y - cardObj.transform.position.y) * (position.y - cardObj.transform.position.y));
        // A zero distance always takes the immediate branch, so the callback runs synchronously
        // even when useTween is true.
        if (useTween && distance2move != 0)
        {
            MoveCardTo(cardObj, position, scale, angle, tweenTime, 0, false, callback, skipSort, true);
        }
        else
        {
            if (angle != 0)
            {
                cardObj.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
            }
            // Sets the transform, originalPosition and destinationPosition to the same point, so
            // drag swaps and toggles read this as the card's resting spot.
            cardObj.transform.position = commonCardObj.originalPosition = commonCardObj.destinationPosition = position;
            SetActiveCardObj(cardObj);
            commonCardObj.selected = false;
            commonCardObj.cardToggling = false;

            // Sorting is skipped for toggles, so raising or lowering a card does not change draw
            // order.
            if (!skipSort)
            {
                BringCardToFront(cardObj);
            }

            if (callback != null)
            {
                callback();
            }
        }
    }

    /**
     *  Move card to posistion
     *  @param cardObj
     *  @param position
     *  @param scale
     *  @param angle
     *  @param tweenTime
     *  @param timeDelay
     *  @param faceUp
     *  @param skipSort
     *  @param toggleCardVisible
     */
    public void MoveCardTo(GameObject cardObj, Vector2 position, float scale = 0, float angle = 0, float tweenTime = 0, float timeDelay = 0, bool faceUp = true, TweenCallback faceUpCallback = null, bool skipSort = false, bool toggleCardVisible = false)
    {
        // The added 1 keeps the derived duration above zero even when the card is already at the
        // target.
        float distance2move = 1 + Mathf.Sqrt((position.x - cardObj.transform.position.x) * (position.x - cardObj.transform.position.x) + (position.y - cardObj.transform.position.y) * (position.y - cardObj.transform.position.y));
        if (tweenTime == 0)
        {
            // Without an explicit time, speed is fixed: a distance of 399 gives (1+399)*3/4/1000 =
            // 0.3 s.
            tweenTime = distance2move * 3 / 4 / 1000;
        }
        CommonCard commonCardObj = cardObj.GetComponent<CommonCard>();
        // Both positions are set to the target at once, before the tween runs, so reads during the
        // move already see the final slot.
        commonCardObj.destinationPosition = position;
        commonCardObj.originalPosition = position;
        Tweener tweener = commonCardObj.moveTween = cardObj.transform.DOMove(new Vector3(position.x, position.y, 1), tweenTime).SetDelay(timeDelay);
        // A rotation tween starts only when the target angle differs from the current z angle,
        // with the same duration and delay as the move.
        if (angle != cardObj.transform.eulerAngles.z)
        {
            commonCardObj.rotateTween = cardObj.transform.DORotate(new Vector3(0, 0, angle), tweenTime).SetDelay(timeDelay);
        }
        if (!toggleCardVisible)
        {
            // The card is hidden until its tween starts, so cards dealt with a delay stay
            // invisible until they begin to move.
            cardObj.SetActive(false);
        }
        tweener.OnStart(() =>
        {
            SetActiveCardObj(cardObj);
            // The deal sound plays only when a GameController instance exists, once per card as
            // its move starts.
            if (GameController.Instance() != null)
                GameController.Instance().audioManager.startAudioOneShot(AudioManager.AUDIO_TYPE.CHIABAI);
        });
        tweener.OnComplete(() =>
        {
            SetActiveCardObj(cardObj);
            // When faceUp is set, the callback is handed to FaceUp; otherwise it runs directly on
            // arrival.
            if (faceUp)
            {
                commonCardObj.FaceUp(faceUpCallback);
            }
            else if (faceUpCallback != null)
            {
                faceUpCallback();
            }
            commonCardObj.cardToggling = false;
        });

        commonCardObj.selected = false;
        if (!skipSort)
        {
            BringCardToFront(cardObj);
        }
    }

    /**
     *  The last cards in set will stay at center of board
     */
    public void UpdateTableCard(int[] cards, List<GameObject> cardObjects, Vector2 start, Vector2 end, float scale, float angle, float cardMarginPercent, float maxWidth = 0, float marginY = 0, int maxCardPerRow = 0)
    {
        // The base spacing is a fraction of the board width. maxWidth, when given, caps it so the
        // whole row fits: 10 cards in a maxWidth of 300 allow at most 30 each.
        float cardMargin = CARD_SIZE["boardWidth"] * cardMarginPercent;
        if (maxWidth != 0)
        {
            cardMargin = Mathf.Min(maxWidth / cards.Length, cardMargin);
        }
        float startX = end.x;
        float startY = end.y;
        if (maxWidth != 0)
        {
            // Centring happens only when maxWidth is set; otherwise the row starts at end.x and
            // grows to the right.
            startX -= (cards.Length - 1) * cardMargin / 2;
        }

        // Cards animate when either a source object list or an explicit start point is given;
        // otherwise they snap into place.
        bool needAnimate = (cardObjects != null && cardObjects.Count != 0) || start != Vector2.zero;
        for (int i = 0; i < cards.Length; i++)
        {
            int cardId = cards[i];
            GameObject cardObj = GetCardObjFromCardId(cardId);
            // A card is (re)created when its id has no live object, taking an unset object from
            // cardObjects if one is left, or else a new one at start or, if start is zero, at end.
            if (cardObj == null || cardObj.GetComponent<CommonCard>().cardUnset)
            {
                if (cardObjects != null && cardObjects.Count != 0)
                {
                    cardObj = GetUnsetCardObj(cardObjects);
                }
                else
                {
                    Vector2 createPosition = start != Vector2.zero ? start : end;
                    cardObj = CreateCardObj(createPosition);
                }
                SetCardId(cardObj, cardId);
            }
            if (cardObjects != null)
            {
                // Each object used is taken out of cardObjects, so GetUnsetCardObj will not pick
                // it again for a later id.
                int index = cardObjects.IndexOf(cardObj);
                if (cardObjects.Count != 0 && index != -1)
                {
                    cardObjects.RemoveAt(index);
                }
            }

            CommonCard commonCardObj = cardObj.GetComponent<CommonCard>();
            commonCardObj.EnableEvents(false);
            // With a row limit, cards wrap into a grid: limit 4 puts i=5 at column 1, row 1, which
            // is marginY lower or higher than row 0.
            int x = maxCardPerRow != 0 ? i % maxCardPerRow : i;
            int y = maxCardPerRow != 0 ? i / maxCardPerRow : 0;
            float newTableCardX = startX + cardMargin * x;
            float newTableCardY = startY + y * marginY;
            float cardScale = scale != 0 ? scale : CARD_SIZE["board"];
            commonCardObj.SetScale(cardScale);
            // A scale of 0 is passed on because the scale was just applied above; 0.3 s is the
            // tween time when animating.
            SetCardPosition(cardObj, new Vector2(newTableCardX, newTableCardY), 0, angle, true, needAnimate, .3f);
        }
    }

    public void RemoveAllTableCard(List<ChosenHand> allTableHand)
    {
        // Every chosen hand fades out, including cards already hidden.
        for (int i = allTableHand.Count - 1; i >= 0; i--)
        {
            ChosenHand cards = allTableHand[i];
            SetCardsFn(cards, (cardObj, index) =>
            {
                cardObj.GetComponent<CommonCard>().FadeOut();
            });
        }
    }

    public void MoveOldTableCard(List<ChosenHand> allTableHand)
    {
        for (int i = allTableHand.Count - 1; i >= 0; i--)
        {
            ChosenHand cards = allTableHand[i];
            if (cards == null || cards.Count == 0)
            {
                continue;
            }
            // A hand's visibility is judged by its first card only.
            GameObject cardObj = GetCardObjFromCardId(cards[0]);
            if (cardObj == null)
            {
                continue;
            }

            if (cardObj.activeSelf == true)  // only move set which are displayed
            {
                // blur card 
                BlurAllCard(cards);
                // Every visible hand is blurred and moved 50 units along its own up direction,
                // scaled by RATIO through ToggleCardPosition.
                ToggleCardsPosition(cards, 50);
                // Every hand except the last in the list also fades out, so only the most recent
                // one stays shown, blurred and shifted.
                if (i <= allTableHand.Count - 2)
                {
                    SetCardsFn(cards, (tableCardObj, index) =>
                    {
                        tableCardObj.GetComponent<CommonCard>().FadeOut();
                    });
                }
            }
        }
    }

    public void ShowDownCards(List<GameObject> cardObjects, int[] cardArray, bool skipSetCard, float cardMargin, Vector2 position, float scale = 0, float angle = 0, bool alignCenter = false)
    {
        int totalCards = cardObjects.Count;
        if (cardArray != null)
        {
            // Only as many objects as there are ids are shown; extra objects keep their state.
            totalCards = Mathf.Min(cardObjects.Count, cardArray.Length);
        }

        for (int i = 0, l = totalCards; i < l; i++)
        {
            GameObject cardObj = cardObjects[i];
            cardObj.SetActive(true);
            if (!skipSetCard)
            {
                // With skipSetCard false, cardArray must hold an id for every index shown, because
                // each id here is read without a check.
                int cardId = cardArray[i];
                SetCardId(cardObj, cardId);
            }
            float cardX = position.x + cardMargin * i;
            if (alignCenter)
            {
                cardX -= (l - 1) * cardMargin / 2;
            }
            // A y of 0 keeps each card's current height and moves it only horizontally.
            SetCardPosition(cardObj, new Vector2(cardX, position.y == 0 ? cardObj.transform.position.y : position.y), scale, angle, true, true);
        }
    }

    // =======================================================CARD OBJECT OPERATIONS=======================================================

    public int getVisibleCoverCard()
    {
        int numCard = 0;
        for (int i = 0; i < coverCardList.Count; i++)
        {
            CommonCard cardObj = coverCardList[i].GetComponent<CommonCard>();
            // A cover card counts as visible until its disappear callback fires, because that
            // callback sets itself to null.
            if (cardObj.callbackDisappear != null)
            {
                numCard++;
            }
        }
        return numCard;
    }

    public void removeAllCoverCard()
    {
        for (int i = 0; i < coverCardList.Count; i++)
        {
            CommonCard cardObj = coverCardList[i].GetComponent<CommonCard>();
            // Inactive cover cards and ones already dismissed are skipped; dismissing the rest
            // runs their callbacks and fades them.
            if (cardObj.gameObject.activeSelf && cardObj.callbackDisappear != null)
            {
                cardObj.callbackDisappear(null);
            }
        }
        // Remove cover card list
        coverCardList.Clear();
    }

    public void CreateCoverCard(CommonCard cardObj, TweenCallback coverCardCallback)
    {
        // The cover is a fresh card at the covered card's position and scale, drawn on top of it.
        CommonCard coverCard = CreateCardObj(cardObj.transform.position).GetComponent<CommonCard>();
        BringCardToFront(coverCard.gameObject);
        coverCard.transform.localScale = cardObj.transform.localScale;
        coverCard.EnableEvents(true);
        coverCardList.Add(coverCard.gameObject);
        // The covered card's hit rect is measured once here; its height sets the drag distance
        // that dismisses the cover.
        Rect cardRect = getCardCheckRect(cardObj.gameObject);
        DateTime startDragTime = DateTime.Now;
        float startPointerY = 0;
        // drag vertically to disappear
        Vector3 startPosition = Vector3.zero;
        coverCard.onBeginDragFunction = (card, index) =>
        {
            startDragTime = DateTime.Now;
            startPointerY = Input.mousePosition.y;
            startPosition = coverCard.transform.position;
        };

        // Releasing the drag does nothing, so a cover dragged only partway stays where it was
        // left.
        coverCard.onEndDragFunction = (card, index) =>
        {
        };

        coverCard.callbackDisappear = (card, index) =>
        {
            // Clearing the callback first makes dismissal happen only once; later drags and
            // removeAllCoverCard both see it as gone.
            coverCard.callbackDisappear = null;
            coverCard.EnableEvents(false);
            if (coverCardCallback != null)
            {
                coverCardCallback();
            }
            coverCard.FadeOut();
        };


        coverCard.onDragFunction = (card, index) =>
        {
            if (coverCard.callbackDisappear == null)
            {
                return;
            }
            // The cover moves only vertically, following the pointer's y change since the drag
            // began.
            coverCard.transform.position = startPosition + new Vector3(0f, Input.mousePosition.y - startPointerY, 0f);
            // The cover is dismissed once it is more than 80% of the card's height away from the
            // covered card vertically; a 100-high rect needs a drag of over 80.
            if (Mathf.Abs((coverCard.transform.position - cardObj.transform.position).y) > cardRect.height * .8f)
            {
                coverCard.callbackDisappear(null);
            }
        };
    }

    public void SetCardId(GameObject cardObj, int cardId)
    {
        cardObj.GetComponent<CommonCard>().SetCard(cardId);
        // One object per id: giving the same id to another object moves the map entry to that
        // object.
        cardListMap[cardId] = cardObj;
    }

    public void BringCardsToFront(Hand cards)
    {
        SetCardsFn(cards, (cardObj, index) =>
        {
            BringCardToFront(cardObj);
        });
    }

    public void BringCardToFront(int card)
    {
        BringCardToFront(GetCardObjFromCardId(card));
    }

    public void BringCardToFront(GameObject cardObj)
    {
        // Last sibling draws on top among siblings under this group.
        cardObj.transform.SetAsLastSibling();
    }

    /**
     *  Set card obj active to true, active card is just positioned within scene, not hidden
     */
    public void SetActiveCardObj(GameObject cardObj)
    {
        if (!cardObj.activeSelf)
        {
            cardObj.SetActive(true);
        }
    }

    public void SetCardState(GameObject cardObj, string methodName)
    {
        CommonCard commonCardObj = cardObj.GetComponent<CommonCard>();
        // Looks the name up as a public method on the card's runtime type and calls it with no
        // arguments; an unknown name is silently ignored.
        MethodInfo method = commonCardObj.GetType().GetMethod(methodName);
        if (method != null)
        {
            method.Invoke(commonCardObj, null);
        }
    }

    public void SetCardsState(List<GameObject> cards, string methodName)
    {
        SetCardsFn(cards, (cardObj, index) =>
       {
           SetCardState(cardObj, methodName);
       });
    }

    public void SetCardsState(Hand cards, string methodName)
    {
        SetCardsFn(cards, (cardObj, index) =>
        {
            SetCardState(cardObj, methodName);
        });
    }

    public void BlurAllCard()
    {
        SetCardsState(allCards, "SetCardBlur");
    }

    public void HideBlurAllCard()
    {
        SetCardsState(allCards, "HideBlur");
    }

    public void BlurAllCard(List<GameObject> cards)
    {
        SetCardsState(cards, "SetCardBlur");
    }

    public void HideBlurAllCard(List<GameObject> cards)
    {
        SetCardsState(cards, "HideBlur");
    }

    public void BlurAllCard(Hand cards)
    {
        SetCardsState(cards, "SetCardBlur");
    }

    public void HideBlurAllCard(Hand cards)
    {
        SetCardsState(cards, "HideBlur");
    }

    /**
     *  Properly select cards and move them up
     */
    public void SelectCardsArr(Hand cards, float distance = 30)
    {
        SetCardsSelect(cards, true, distance);
    }

    public void UnselectCardsArr(Hand cards, float distance = 30)
    {
        SetCardsSelect(cards, false, distance);
    }

    public void UnselectCard(GameObject cardObj, float distance = 30)
    {
        CommonCard commonCardObj = cardObj.GetComponent<CommonCard>();
        // Lowers the card by distance only if it is currently selected, so repeated calls do not
        // move it further down.
        float delta = -distance;
        if (!commonCardObj.selected)
        {
            delta = 0;
        }
        ToggleCardPosition(cardObj, delta);
        commonCardObj.ForceFaceUp();
        commonCardObj.selected = false;
    }

    public void SelectCard(GameObject cardObj, float distance = 30)
    {
        CommonCard commonCardObj = cardObj.GetComponent<CommonCard>();
        // Raises the card by distance only if it is not yet selected, so selecting twice moves it
        // once.
        float delta = distance;
        if (commonCardObj.selected)
        {
            delta = 0;
        }
        ToggleCardPosition(cardObj, delta);
        commonCardObj.ForceFaceUp();
        commonCardObj.selected = true;
    }

    public void ToggleCardsPosition(Hand cards, float delta)
    {
        SetCardsFn(cards, (cardObj, index) =>
        {
            ToggleCardPosition(cardObj, delta);
        });
    }

    /**
     *  Toggle card position, move card up or down according to delta
     *  @param cardObj
     *  @param delta
     */
    public void ToggleCardPosition(GameObject cardObj, float delta)
    {
        CommonCard commonCardObj = cardObj.GetComponent<CommonCard>();
        // The flag stays set until the move's callback clears it.
        commonCardObj.cardToggling = true;
        float x, y;
        // Offsets start from the card's pending destination, so a toggle during a running move
        // builds on where the card is heading. A zero destination falls back to its current
        // position.
        if (commonCardObj.destinationPosition == Vector2.zero)
        {
            x = cardObj.transform.position.x;
            y = cardObj.transform.position.y;
        }
        else
        {
            x = commonCardObj.destinationPosition.x;
            y = commonCardObj.destinationPosition.y;
        }

        float angle = cardObj.transform.eulerAngles.z;
        if (angle == 0)
        {
            y += delta * RATIO;
        }
        else
        {
            // For a rotated card the offset follows the card's own up direction: at 90 degrees, x
            // drops by delta*RATIO and y is unchanged.
            x -= delta * Mathf.Sin(angle / 180 * Mathf.PI) * RATIO;
            y += delta * Mathf.Cos(angle / 180 * Mathf.PI) * RATIO;
        }
        // Moves with faceUp false and skipSort true, so toggling neither flips the card nor
        // changes draw order.
        SetCardPosition(cardObj, new Vector2(x, y), 0, angle, false, true, .1f, true, () =>
        {
            commonCardObj.cardToggling = false;
        });
    }

    /**
     *  Show all cards in sets, only show visible cards
     *  @param cardArray
     */
    public void showAllCards(int[] cardArray, bool show = true)
    {
        SetCardsFn(cardArray, (cardObj, index) =>
        {
            showCardFn(cardObj, show);
        });
    }

    public void showAllCards(List<GameObject> cardArray, bool show = true)
    {
        SetCardsFn(cardArray, (cardObj, index) =>
        {
            showCardFn(cardObj, show);
        });
    }

    public void showCardFn(GameObject cardObj, bool show = true)
    {
        // Hides or shows only the card sprite by making it transparent; the object stays active
        // and keeps its events.
        cardObj.GetComponent<CommonCard>().spriteCard.color = show ? Color.white : Color.clear;
    }

    public void SetCardsSelect(Hand cards, bool select, float distance = 30)
    {
        SetCardsFn(cards, (cardObj, index) =>
        {
            if (select)
            {
                SelectCard(cardObj, distance);
            }
            else
            {
                UnselectCard(cardObj, distance);
            }
        });
    }

    public void SetCardsFn(List<GameObject> cards, CallbackWithCardObj fn)
    {
        for (int i = 0, l = cards.Count; i < l; i++)
        {
            SetCardFn(cards[i], fn, i);
        }
    }

    public void SetCardsFn(int[] cards, CallbackWithCardObj fn)
    {
        for (int i = 0, l = cards.Length; i < l; i++)
        {
            SetCardFn(cards[i], fn, i);
        }
    }

    public void SetCardsFn(Hand cards, CallbackWithCardObj fn)
    {
        // Hands are iterated by card id, so any card without a live object is skipped by
        // SetCardFn.
        SetCardsFn(cards.toCardIdArray(), fn);
    }

    public void SetCardFn(int card, CallbackWithCardObj fn, int index)
    {
        SetCardFn(GetCardObjFromCardId(card), fn, index);
    }

    public void SetCardFn(GameObject cardObj, CallbackWithCardObj fn, int index)
    {
        // The null check lets every caller pass ids that are unmapped or unset without handling
        // them itself.
        if (cardObj != null)
        {
            fn(cardObj, index);
        }
    }

    public void EnableCardEvents(Hand cards, bool enable)
    {
        SetCardsFn(cards, (cardObj, index) =>
        {
            cardObj.GetComponent<CommonCard>().EnableEvents(enable);
        });
    }

    public void CreateCardEvents(Hand cards, CallbackWithCardObj eventFunction)
    {
        SetCardsFn(cards, (cardObj, index) =>
        {
            CreateCardEventFunction(cardObj, eventFunction);
        });
    }

    public void CreateCardEventFunction(GameObject cardObj, CallbackWithCardObj eventFunction)
    {
        CommonCard commonCardObj = cardObj.GetComponent<CommonCard>();
        commonCardObj.EnableEvents(true);
        // Replaces any earlier event function on the card; only one is held at a time.
        commonCardObj.eventFunction = eventFunction;
    }

    public GameObject GetUnsetCardObj(List<GameObject> cardObjects)
    {
        // Searches from the end of the list and returns the last unset object, reactivated;
        // returns null when every object is set.
        for (int i = cardObjects.Count - 1; i >= 0; i--)
        {
            GameObject cardObj = cardObjects[i];
            if (cardObj.GetComponent<CommonCard>().cardUnset)
            {
                SetActiveCardObj(cardObj);
                return cardObj;
            }
        }
        return null;
    }

    public GameObject GetCardObjFromCardId(Card card)
    {
        return GetCardObjFromCardId(card.cardId);
    }

    /**
     * Dont have card means card not created or has been released to pool
     */
    public GameObject GetCardObjFromCardId(int cardId)
    {
        // Returns null both for ids never mapped and for objects now marked cardUnset, so callers
        // treat both cases as "no card".
        if (!cardListMap.ContainsKey(cardId))
        {
            return null;
        }
        GameObject cardObj = cardListMap[cardId];
        if (cardObj.GetComponent<CommonCard>().cardUnset)
        {
            return null;
        }
        return cardObj;
    }
}
