/*
 * Works out, for a rummy-style hand, which matches (runs of one suit, sets of one value, or a
 * "cross" of both sharing a card) can be laid down, whether a discarded card may be taken, which
 * leftover cards can be added onto matches already laid by players, and an order for showing the
 * hand. getAvailableMatch is the core. It seeds matches from the win cards through
 * getWinCardMatch, adds candidates from getFreePossibleMatch, then tries every way of giving each
 * shared card to one candidate and keeps the arrangement with the lowest leftover face value. The
 * taking checks go through getFreePossibleMatch and checkCardUseable, which only let a card join a
 * new match if the match built around each win card still holds without it. The sending code
 * extends other players' matches card by card and then undoes every change, so it leaves its
 * inputs as it found them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Only static methods and one nested result type, with no fields of its own; several methods
/// change the Hand objects they are given, and the ones that do so only to test something put the
/// cards back before returning.
/// </summary>
public class TaLa
{
    /// <summary>
    /// Outcome of getAvailableMatch: the chosen matches, their cards together, the leftover cards
    /// and their scores.
    /// </summary>
    public class MatchResult
    {
        /// <summary>
        /// Matches chosen for laying down; the constructor reads its Count, so it must not be null.
        /// </summary>
        public List<Hand> resultMatchs;
        /// <summary>
        /// All cards of resultMatchs merged into one Hand.
        /// </summary>
        public Hand resultMatchCards;
        /// <summary>
        /// Cards not placed in any chosen match; sortPlayerHand sorts this Hand in place.
        /// </summary>
        public Hand resultTrashHand;
        /// <summary>
        /// Set once any arrangement left at most one card over, even if a later arrangement scored
        /// better.
        /// </summary>
        public bool isPerfectWin;
        /// <summary>
        /// True exactly when no match was chosen.
        /// </summary>
        public bool isMom;
        /// <summary>
        /// Lowest leftover face value among arrangements that left two or more cards; keeps its
        /// starting value when none qualified.
        /// </summary>
        public int resultValue;
        /// <summary>
        /// Lowest leftover face value among arrangements that left at most one card.
        /// </summary>
        public int resultPerfectValue;

        /// <summary>
        /// Derives isMom from the match count instead of taking it as a parameter, so the two can
        /// never disagree.
        /// </summary>
        public MatchResult(List<Hand> resultMatchs, Hand resultMatchCards, Hand resultTrashHand, bool isPerfectWin, int resultValue, int resultPerfectValue)
        {
            this.resultMatchs = resultMatchs;
            this.resultMatchCards = resultMatchCards;
            this.resultTrashHand = resultTrashHand;
            this.isPerfectWin = isPerfectWin;
            this.resultValue = resultValue;
            this.resultPerfectValue = resultPerfectValue;
            // Throws if resultMatchs is null, because Count is read before any check.
            this.isMom = (resultMatchs.Count == 0);
        }

        /// <summary>
        /// Writes every match and the flags and scores to the Unity log; for debugging only.
        /// </summary>
        public void printResult()
        {
            if (resultMatchs != null && resultMatchs.Count > 0)
            {
                for (int i = 0; i < resultMatchs.Count; i++)
                {
                    Debug.Log("Result Matchs " + (i + 1) + ": ");
                    resultMatchs[i].printCardArray();
                }
            }
            Debug.Log("Perfect Win: " + isPerfectWin);
            Debug.Log("MOM: " + isMom);
            Debug.Log("Result Value: " + resultValue);
            Debug.Log("Perfect Win Value: " + resultPerfectValue);
        }
    }

    /// <summary>
    /// Runs fixed sample hands through matching, sending, taking and sorting and logs each result;
    /// it returns nothing and checks nothing.
    /// </summary>
    public static void Test() {
        string[] winCards = { "5T", "6T" };
        string[] cards = { "5T", "5B", "5C", "6R", "6C", "7R", "8R", "6B", "6T" };
        MatchResult matchResult = getAvailableMatch(new Hand(0, cards), winCards);
        matchResult.printResult();

        string[] winCards2 = { };
        string[] cards2 = { "5T", "3B", "4R", "6R", "2C", "1R", "8R", "6B", "12T" };
        MatchResult matchResult2 = getAvailableMatch(new Hand(0, cards2), winCards2);
        matchResult2.printResult();

        string[] sendCards = { "9R", "5R", "10R" };
        Dictionary<string, List<Hand>> all = new Dictionary<string, List<Hand>>();
        // The test player's laid matches are the matches found for the first sample hand, so
        // sendCard works on those Hand objects.
        all["testplayer"] = matchResult.resultMatchs;
        Dictionary<int, string[]> sck = sendCard(new Hand(0, sendCards), all);
        foreach (KeyValuePair<int, string[]> entry in sck)
        {
            Debug.Log("Quan Gui: " + entry.Key + " Phom Cua: " + entry.Value[0] + " Phom So: " + entry.Value[1]);
        }

        string[] winCards3 = { };
        string[] cards3 = { "5T", "5B", "6R", "7R", "6T" };
        // CardPool.Get supplies the candidate card to take; the result is null when it fits no
        // usable match.
        Hand mau = getTakableCard(CardPool.Get(0, 30), new Hand(0, cards3), winCards3);
        if (mau != null) {
            mau.printCardArray();
        }

        string[] winCards4 = { };
        string[] cards4 = { "5T", "5C", "7T", "7R", "2T", "3R", "4T", "4R", "6R", "10C", "11C", "13C" };
        for (int i = 0; i < cards4.Length; i++)
        {
            Hand cardArray = new Hand(0, cards4);
            Hand sortedArray = sortPlayerHand(cardArray, winCards4);
            Debug.Log(">>> INPUT:");
            cardArray.printCardArray();
            Debug.Log(">>> RESULT:");
            sortedArray.printCardArray();
        }
    }

    /*******************************************************
     * phần xử lý check hạ phỏm
     ******************************************************/
    public static MatchResult checkPhomHa(int[] cardHa, List<Card> playerHand, List<int> winCards)
    {
        // Turns the ids the player claims to lay down into Card objects from their hand; any id
        // not found there makes the whole claim invalid.
        Hand cardsHa = getCardsFromPlayerHand(cardHa, playerHand);
        if (cardsHa == null)
        {
            return null;
        }
        else
        {
            // Only the claimed cards are searched, so the result tells whether those cards alone
            // form matches with every win card used.
            return getAvailableMatch(cardsHa, winCards);
        }
    }

    /// <summary>
    /// Wraps the card list in a Hand before matching.
    /// </summary>
    public static MatchResult getAvailableMatch(List<Card> playerHand, List<int> winCards) {
        return getAvailableMatch(new Hand(0, playerHand), winCards);
    }

    public static MatchResult getAvailableMatch(Hand playerHand, string[] winCards) {
        // Converts win-card strings to ids using gameID 0, whatever the hand's own gameID is.
        return getAvailableMatch(playerHand, LogicUtility.GetCardsIdFromString(0, winCards));
    }

    /// <summary>
    /// Tries to use every card, keeps win cards inside matches, and keeps the lowest leftover
    /// score; a leftover of at most one card is preferred over any larger leftover regardless of
    /// score.
    /// </summary>
    public static MatchResult getAvailableMatch(Hand playerHand, List<int> winCards)
    {
        // Grows as matches are accepted in steps 1 and 2; step 2 uses it to skip cards that
        // already sit in an accepted match.
        Hand resultMatchCards = new Hand(0);//lưu những cây bài có thể hạ
        // Candidate matches; they may overlap because step 2 only checks the starting card against
        // earlier matches.
        List<Hand> resultMatchs = new List<Hand>();//tất cả phỏm có thể hạ
        // Gets one entry each time a card is met again in another candidate, so a card in three
        // candidates is added twice.
        Hand fixedCards = new Hand(0);//những cây bài nằm trên nhiều phỏm

        //-----------------1----------------
        //check quân Ù nằm trên bài trước nha ^^
        Hand[] winCardsMatch = getWinCardMatch(playerHand, winCards);
        //duyệt danh sách phỏm winCard tìm đc và add user ha bài thắng cuộc vào (vì quân Ù nó bắt buộc phải phỏm trước)
        for (int i = 0, iCount = winCardsMatch.Length; i < iCount; i++)
        {
            // winCardsMatch is index-aligned with winCards; a null entry means that win card is
            // not in the hand.
            Hand possibleMatch = winCardsMatch[i];
            if (possibleMatch == null)
            {
                continue;
            }

            // Win-card matches are taken first so that the cards around each win card are claimed
            // before free cards compete for them.
            resultMatchs.Add(possibleMatch);
            //add vào list phỏm đã ha
            resultMatchCards.addCards(possibleMatch);
        }


        //-----------------2----------------
        //duyệt qua các cây bài còn lại tìm phỏm đầu tiên có thể ha trước
        for (int i = 0, iCount = playerHand.Count; i < iCount; i++)
        {
            // A card already in an earlier match is not used as a new starting point, but it can
            // still end up inside the match built from another card.
            Card playerCard = playerHand[i];
            //nếu cây bài duyệt qua đã nằm trong phỏm ha ngoài cùng thì bỏ qua
            if (resultMatchCards.IndexOf(playerCard) != -1)
            {
                continue;
            }

            //lấy match đầu tiên có thể phỏm
            Hand possibleMatch = getFreePossibleMatch(playerCard, playerHand, winCards, winCardsMatch);
            // getFreePossibleMatch leaves out cards that the win-card matches cannot spare, so the
            // candidate respects the win-card matches.
            if (possibleMatch != null && possibleMatch.getMatchType() != LogicUtility.Constant.MATCH_TYPE_NONE)
            {
                resultMatchs.Add(possibleMatch);
                resultMatchCards.addCards(possibleMatch);
            }
        }

        //-----------------3----------------
        //duyệt tìm thử combo cross-cross
        List<Hand> checkList = new List<Hand>();
        // Splits each cross into its set part and run part so that the shared card of a cross
        // counts as a duplicate like any other overlap.
        for (int i = 0, iCount = resultMatchs.Count; i < iCount; i++)
        {
            Hand match = resultMatchs[i];
            //chia 2 phỏm combo kết hợp thành phỏm kind với straight để check riêng
            if (match.getMatchType() == LogicUtility.Constant.MATCH_TYPE_CROSS)
            {
                checkList.Add(match.kindHand);
                checkList.Add(match.straightHand);
            }
            else
            {
                checkList.Add(match);
            }
        }
        //HashMap chứa các list bài có thể ha theo phỏm đã fix
        Dictionary<int, List<Hand>> hashMatchCards = new Dictionary<int, List<Hand>>();

        //********************************************
        //xử lý 1 bài trùng có thể dùng trong nhiều phỏm
        for (int i = 0, iCount = checkList.Count; i < iCount; i++)
        {
            // Builds, for each card id, the list of candidates that contain it, in checkList
            // order; the position in that list is what memory indexes.
            Hand match = checkList[i];
            for (int j = 0, jCount = match.Count; j < jCount; j++)
            {
                Card card = match[j];
                int cardId = card.cardId;
                if (!hashMatchCards.ContainsKey(cardId))
                {
                    hashMatchCards[cardId] = new List<Hand>();
                }
                else
                {
                    //nếu dữ liệu btrùng
                    fixedCards.addCard(card);
                }
                // These lists hold the very Hand objects in checkList, so removing a card through
                // them changes checkList too.
                hashMatchCards[cardId].Add(match);
            }
        }

        //lúc này lưu lại state hiện tại của tay bài
        //state này là cơ sở để lần sau tính được tập tất cả các trường hợp dxep bài có thể xảy ra
        //tất cả giá trị trong hashMatchCards trỏ đến cùng 1 dchi của list checkList và thực tế check check chính là các phỏm hiện tại

        //tính tổng số trường hợp có thể sắp xếp các phỏm và lưu phỏm hiện địa chỉ phỏm hiện tại
        int countAllPossible = 1;
        // Both fixedCards and memory are sized by savedRange; memory[j] picks which candidate
        // keeps the j-th shared card.
        int savedRange = fixedCards.Count;
        int[] memory = new int[savedRange];

        for (int i = 0; i < savedRange; i++)
        {
            // countAllPossible is the product of the candidate counts of all shared cards; for
            // example two shared cards each in 2 candidates give 4 arrangements. With no shared
            // cards the product stays 1 and the loop runs once on the candidates as found.
            countAllPossible *= hashMatchCards[fixedCards[i].cardId].Count;
            memory[i] = 0;
        }

        // If no arrangement is accepted these starting values are returned: no matches and the
        // whole hand as leftover.
        List<Hand> finalResultMatchs = new List<Hand>();
        Hand finalTrashHand = new Hand(0, playerHand);
        // Only a strictly smaller face value replaces these starting values, so equal-scoring
        // later arrangements never win.
        int finalFaceValue = 969;
        int finalFaceValueWin = 969;
        // Once true it stays true and blocks non-perfect arrangements from replacing the result.
        bool perfectWin = false;

        //phỏm ứng với địa chỉ cũ như ban đầu
        //checkList là phỏm được giữ nguyên ban đầu tất cả bài phỏm chưa xử lý các bài tự do
        //duyệt qua tất cả tổ hợp phỏm có thể xảy ra để tìm ra tổ hợp tốt nhất
        for (int i = 0; i < countAllPossible; i++)
        {
            //cập nhật phỏm hiện tại đang dùng cho tất cả quân bài tự do (quân bài nằm > 1 phỏm)
            for (int j = 0; j < savedRange; j++)
            {
                // For each shared card, the candidate chosen by memory keeps it and every other
                // candidate containing it loses it for this arrangement.
                Card dupCard = fixedCards[j];
                List<Hand> dupMatchs = hashMatchCards[dupCard.cardId];
                Hand currentMatch = dupMatchs[memory[j]];
                for (int k = 0, kCount = dupMatchs.Count; k < kCount; k++)
                {
                    Hand dupMatch = dupMatchs[k];
                    if (dupMatch == currentMatch)
                    {
                        continue;
                    }
                    // These removals must be undone below before the next arrangement, because the
                    // next one starts again from the full overlapping candidates.
                    dupMatch.removeCard(dupCard);
                }
            }

            //Xử lý sắp xếp lại bên trong phỏm vì đến giờ có vẻ các phỏm đã free hoặc ghép nốt phỏm cross từng bị phá ra
            List<Hand> tempResultMatchs = new List<Hand>();

            //đưa các quân tự do ra trước rồi xét lại kết quả các phỏm sau khi free
            Hand tempMatchCards = new Hand(0);

            //tiến hàng xử lý lại các phỏm
            for (int j = 0, jCount = checkList.Count; j < jCount; j++)
            {
                // Each trimmed candidate is rebuilt into whatever valid match it still holds; for
                // example a 3-card run that lost its shared card no longer forms a match and adds
                // nothing.
                Hand match = checkList[j];
                Card winCard = match.winCard;
                // If the win card was taken out of this candidate for this arrangement, null makes
                // getPossibleMatch search from every card instead of that one.
                if (match.IndexOf(winCard) == -1)
                {//điều kiện đã gỡ bỏ (vì winCard có thể bị loại ra khỏi phỏm nếu có)
                    winCard = null;
                }

                // The search is confined to the trimmed candidate's own cards, so no card from
                // outside the candidate enters the arrangement.
                Hand checkAgainMatch = getPossibleMatch(winCard, match, winCards);

                if (checkAgainMatch != null && checkAgainMatch.getMatchType() != LogicUtility.Constant.MATCH_TYPE_NONE)
                {
                    // Keeps the win card on the rebuilt match so later checks can find it there.
                    checkAgainMatch.winCard = winCard;
                    tempResultMatchs.Add(checkAgainMatch);
                    tempMatchCards.addCards(checkAgainMatch);

                    //phỏm hiện tại không đủ phỏm -> kind / straight

                    Hand freeSlot = LogicUtility.getDifferentElement(match, checkAgainMatch);
                    // Cards of the candidate that the rebuilt match did not use may form one more
                    // match; only this single extra match is tried.
                    Hand secondFreeMatch = getPossibleMatch(null, freeSlot, winCards);

                    if (secondFreeMatch != null && secondFreeMatch.getMatchType() != LogicUtility.Constant.MATCH_TYPE_NONE)
                    {
                        tempResultMatchs.Add(secondFreeMatch);
                        tempMatchCards.addCards(secondFreeMatch);
                    }
                }
            }

            //trả lại các quân bài trùng về những phỏm đã bị gỡ ra
            for (int j = 0; j < savedRange; j++)
            {
                // Puts each shared card back into the candidates it was taken from, restoring
                // every candidate to its full overlapping form.
                Card dupCard = fixedCards[j];
                List<Hand> dupMatchs = hashMatchCards[dupCard.cardId];
                Hand currentMatch = dupMatchs[memory[j]];
                for (int k = 0, kCount = dupMatchs.Count; k < kCount; k++)
                {
                    Hand dupMatch = dupMatchs[k];
                    if (dupMatch == currentMatch)
                    {
                        continue;
                    }
                    dupMatch.addCard(dupCard);
                }
            }

            if (savedRange > 0)
            {
                // memory works like an odometer: the first digit is increased and a digit that
                // reaches its candidate count wraps to 0 and carries into the next, so two shared
                // cards with 2 candidates each go [0,0], [1,0], [0,1], [1,1].
                memory[0]++;
            }

            //memory để giữ lại vết của những lần sắp xếp trước do khi sắp xếp xong nên xử lý bên dưới để khi duyệt lần tiếp thì không bị duplicate
            for (int j = 0; j < savedRange; j++)
            {
                // Stops at the first digit that did not overflow, since no carry reaches the
                // digits after it.
                if (memory[j] >= hashMatchCards[fixedCards[j].cardId].Count)
                {//sắp đủ tất cả 
                    memory[j] = 0;
                    if (j < savedRange - 1)
                    {
                        memory[j + 1]++;
                    }
                }
                else
                {
                    break;
                }
            }

            // Leftover for this arrangement is the full hand minus every card placed in
            // tempMatchCards.
            Hand trashMatch = LogicUtility.getDifferentElement(playerHand, tempMatchCards);
            Hand trashCards = new Hand(0, trashMatch);

            //xử lý check nếu phát hiện quân Ù trong bài uk bỏ đi lần xếp này (vì nó đã nằm trên tay rùi ^^)
            bool winCardsAllUsed = true;
            // An arrangement that leaves any win card in the leftover is dropped: win cards must
            // be laid down in a match.
            for (int j = 0, jCount = winCards.Count; j < jCount; j++)
            {
                if (trashMatch.getCard(winCards[j]) != null)
                {
                    winCardsAllUsed = false;
                    break;
                }
            }

            if (!winCardsAllUsed)
            {
                continue;
            }

            // Lower is treated as better by every comparison below.
            int currentFaceValue = trashCards.calculateFaceValue();

            // Zero or one leftover card counts as a perfect win; among perfect arrangements the
            // lowest leftover value is kept.
            if (trashMatch.Count <= 1)
            {//điểm 0 hoặc 1 -> perfect win
                perfectWin = true;
                if (currentFaceValue < finalFaceValueWin)
                {
                    finalResultMatchs = tempResultMatchs;
                    finalFaceValueWin = currentFaceValue;
                    finalTrashHand = trashCards;
                    //lưu lại trường hợp tối ưu
                }
            }
            else
            {//những trường hợp khác
                // Once a perfect arrangement exists, a larger leftover cannot replace it even if
                // its face value is lower.
                if (perfectWin)
                {
                    continue;
                }//nếu đã tìm thấy trường hợp perfect win ở bên trên thì bỏ qua trường hợp này

                // Among non-perfect arrangements the one with the lowest leftover face value is
                // kept.
                if (currentFaceValue < finalFaceValue)
                {
                    //chọn trường hợp quăng được nhiều điểm bài nhất
                    //lưu lại trường hợp tối ưu
                    finalResultMatchs = tempResultMatchs;
                    finalFaceValue = currentFaceValue;
                    finalTrashHand = trashCards;
                }
            }
        }

        // Rebuilt from the chosen matches, because the resultMatchCards built earlier hold the
        // overlapping candidates.
        Hand finalMatchCards = new Hand(0);
        for (int i = 0, iCount = finalResultMatchs.Count; i < iCount; i++)
        {
            finalMatchCards.addCards(finalResultMatchs[i]);
        }
        // resultValue and resultPerfectValue each keep their starting value when no arrangement of
        // that kind was accepted.
        MatchResult result = new MatchResult(finalResultMatchs, finalMatchCards, finalTrashHand, perfectWin, finalFaceValue, finalFaceValueWin);
        return result;//chọn ra phương án ít thứ bài ít nhất
    }

    /// <summary>
    /// Wraps the card list in a Hand before sorting.
    /// </summary>
    public static Hand sortPlayerHand(List<Card> playerHand, List<int> winCards) {
        return sortPlayerHand(new Hand(0, playerHand), winCards);
    }

    public static Hand sortPlayerHand(Hand playerHand, string[] winCards) {
        // Converts win-card strings with the hand's own gameID.
        return sortPlayerHand(playerHand, LogicUtility.GetCardsIdFromString(playerHand.gameID, winCards));
    }

    /// <summary>
    /// Returns a new order: match cards first, then each leftover pair with its neighbouring loose
    /// cards, then runs of connected cards, then the remaining loose cards.
    /// </summary>
    public static Hand sortPlayerHand(Hand playerHand, List<int> winCards)
    {
        //lấy tay bài mới
        MatchResult matchResult = getAvailableMatch(playerHand, winCards);
        // Match cards lead the sorted hand in the order getAvailableMatch chose them.
        Hand sortedMatchCards = LogicUtility.mergeAllElement(matchResult.resultMatchs);
        Hand trashHand = matchResult.resultTrashHand;
        // getPairList and getConnectedList compare neighbours, so the leftover must be sorted by
        // value first; this sorts the MatchResult's own leftover Hand.
        trashHand.sortByValue();
        //lấy ra bài connected
        Hand pairList = getPairList(matchResult.resultTrashHand);
        // Leftover minus pairs; the chains found in it go to sameValueCards and what is left stays
        // here as loose cards.
        Hand connectedCards = LogicUtility.getDifferentElement(trashHand, pairList);
        List<Hand> handList = getConnectedList(connectedCards);
        Hand sameValueCards = LogicUtility.mergeAllElement(handList);
        // After this line connectedCards holds only leftover cards that are in no pair and no
        // chain.
        connectedCards = LogicUtility.getDifferentElement(connectedCards, sameValueCards);

        //lấy ra bài pair
        Hand normalCards = new Hand(0);
        // pairList holds cards two by two, so i and i+1 are always one pair.
        for (int i = 0, iCount = pairList.Count; i < iCount; i += 2)
        {
            // cardSrc and cardDst share a value; a loose card joins this pair's block when it is
            // connected to either of them.
            Card cardSrc = pairList[i];
            Card cardDst = pairList[i + 1];
            // Start of this pair's block, used to put a lower connected card in front of the pair.
            int position = normalCards.Count;
            normalCards.addCard(cardSrc);
            normalCards.addCard(cardDst);
            // Walks backwards because matching loose cards are removed from connectedCards during
            // the walk.
            for (int j = connectedCards.Count - 1; j >= 0; j--)
            {
                Card card = connectedCards[j];
                // When both tests hold, cardDst is used as the reference card, because the second
                // check runs last.
                bool connected1 = isConnected(cardSrc, card);
                bool connected2 = isConnected(cardDst, card);
                Card srcCard = null;
                if (connected1)
                {
                    srcCard = cardSrc;
                }
                if (connected2)
                {
                    srcCard = cardDst;
                }
                if (srcCard != null)
                {
                    // A higher loose card goes after the pair; swapping when it connects to
                    // cardSrc moves cardSrc to the end of the pair, next to the loose card.
                    if (srcCard.getValue() < card.getValue())
                    {
                        normalCards.addCard(card);
                        if (connected1)
                        {
                            normalCards.swapTwoElement(cardSrc, cardDst);
                        }
                    }
                    else
                    {
                        // A lower loose card goes in front of the pair; swapping when it connects
                        // to cardDst moves cardDst to the front of the pair, next to the loose
                        // card.
                        normalCards.addCardAt(card, position);
                        if (connected2)
                        {
                            normalCards.swapTwoElement(cardSrc, cardDst);
                        }
                    }
                    // A loose card placed beside a pair is not placed again at the end.
                    connectedCards.removeCard(card);
                }
            }
        }

        // Final order: matches, pair blocks, chains, then leftover loose cards.
        sortedMatchCards.addCards(normalCards);
        sortedMatchCards.addCards(sameValueCards);
        sortedMatchCards.addCards(connectedCards);
        return sortedMatchCards;
    }

    /*******************************************************
     * phần xử lý check phỏm ha
     ******************************************************/
    public static Dictionary<int, string[]> checkSendCardData(int[] sentCardData, List<Card> playerHand, Dictionary<string, List<Hand>> allPhomDaHa) {
        // Every claimed id must be in the player's hand, or the claim is rejected as a whole.
        Hand playerTrashHand = getCardsFromPlayerHand(sentCardData, playerHand);
        if (playerTrashHand == null) {
            return null;
        }
        else {
            // sendCard undoes its trial moves, so the player's cards and the laid matches are
            // unchanged afterwards.
            Dictionary<int, string[]> result = sendCard(playerTrashHand, allPhomDaHa);
            // The result has one entry per sent card id, so the claim is accepted only if every
            // claimed card can be sent; duplicate ids in the claim can never pass this test.
            if (result.Count == sentCardData.Length) {
                return result;
            }
            else {
                return null;
            }
        }
    }

    /// <summary>
    /// Wraps the card list in a Hand before sending.
    /// </summary>
    public static Dictionary<int, string[]> sendCard(List<Card> playerTrashHand, Dictionary<string, List<Hand>> allPhomDaHa) {
        return sendCard(new Hand(0, playerTrashHand), allPhomDaHa);
    }

    /// <summary>
    /// Tries two greedy orders, sets first and runs first, and returns whichever sends more cards;
    /// a tie goes to the sets-first order.
    /// </summary>
    public static Dictionary<int, string[]> sendCard(Hand playerTrashHand, Dictionary<string, List<Hand>> allPhomDaHa)
    {
        // Logs every laid match before trying, for debugging.
        foreach (KeyValuePair<string, List<Hand>> entry in allPhomDaHa) {
            for (int j = 0; j < entry.Value.Count; j++)
            {
                entry.Value[j].printCardArray();
            }
        }

        // Both trials run on the same Hand objects; this works only because sendCardUuTien
        // restores them before returning.
        Dictionary<int, string[]> sendCardUuTien1 = sendCardUuTien(playerTrashHand, allPhomDaHa, LogicUtility.Constant.MATCH_TYPE_KIND);
        Dictionary<int, string[]> sendCardUuTien2 = sendCardUuTien(playerTrashHand, allPhomDaHa, LogicUtility.Constant.MATCH_TYPE_STRAIGHT);

        if (sendCardUuTien1.Keys.Count < sendCardUuTien2.Keys.Count) {
            return sendCardUuTien2;
        }
        else {
            return sendCardUuTien1;
        }
    }

    /// <summary>
    /// Greedily sends cards to matches of the preferred type, then to the other type, records where
    /// each went, then undoes every move and returns only the record.
    /// </summary>
    public static Dictionary<int, string[]> sendCardUuTien(Hand playerTrashHand, Dictionary<string, List<Hand>> allPhomDaHa, int uuTien)
    {
        Dictionary<int, string[]> cardSendedData = new Dictionary<int, string[]>();
        // Any preference other than MATCH_TYPE_KIND makes sets the second choice.
        int notUuTien = LogicUtility.Constant.MATCH_TYPE_KIND;
        if (uuTien == LogicUtility.Constant.MATCH_TYPE_KIND)
        {
            notUuTien = LogicUtility.Constant.MATCH_TYPE_STRAIGHT;
        }
        // Sending to the preferred type first lets those matches claim cards that could also
        // extend the other type.
        sendCardToAllMatch(playerTrashHand, allPhomDaHa, cardSendedData, uuTien);
        sendCardToAllMatch(playerTrashHand, allPhomDaHa, cardSendedData, notUuTien);
        // The undo loop changes the player's Hand and the laid matches, not cardSendedData, so
        // walking the dictionary here is allowed.
        foreach (KeyValuePair<int, string[]> entry in cardSendedData)
        {
            string[] phomHienTai = cardSendedData[entry.Key];
            // Entry value 0 is the player key and value 1 the match index as text, matching what
            // sendCardToOtherMatch stored.
            undoSentCardFromOtherPlayerMatch(entry.Key, playerTrashHand, allPhomDaHa, phomHienTai[0], phomHienTai[1]);
        }
        return cardSendedData;
    }

    /// <summary>
    /// Sends the first card that fits a match of the given type, then starts the scan over;
    /// recursion depth equals the number of cards sent in this pass.
    /// </summary>
    public static void sendCardToAllMatch(Hand playerTrashHand, Dictionary<string, List<Hand>> allPhomDaHa, Dictionary<int, string[]> cardSendedData, int matchType)
    {
        // iCount is read once, which is safe only because the loop stops right after the first
        // card is sent.
        for (int i = 0, iCount = playerTrashHand.Count; i < iCount; i++)
        {
            Card card = playerTrashHand[i];
            // Returns the first fitting match across all players, in dictionary order.
            string[] canSendMatch = checkCardCanBeSend(card, allPhomDaHa, matchType);
            if (canSendMatch != null) {
                sendCardToOtherMatch(card, playerTrashHand, allPhomDaHa, canSendMatch[0], canSendMatch[1], cardSendedData);
                // Restarting matters because a sent card can make another card fit; after a run is
                // extended up by one, the card one value higher now fits at its end.
                sendCardToAllMatch(playerTrashHand, allPhomDaHa, cardSendedData, matchType);
                // Ends the outer loop because playerTrashHand has just lost a card and its indices
                // have shifted.
                break;
            }
        }
    }

    /// <summary>
    /// Moves a card from the player's leftover into another player's laid match and records the
    /// move under the card id.
    /// </summary>
    public static void sendCardToOtherMatch(Card card, Hand playerTrashHand, Dictionary<string, List<Hand>> allPhomDaHa, string nick, string phomIndex, Dictionary<int, string[]> cardSendedData)
    {
        // phomIndex is the list position written as text by checkCardCanBeSend, so it is parsed
        // back to an int here.
        Hand phomHienTai = allPhomDaHa[nick][int.Parse(phomIndex)];
        phomHienTai.addCard(card);
        // Re-sorting keeps the first and last cards as the lowest and highest values, which
        // checkCardAddToMatch relies on.
        phomHienTai.sortByValue();
        playerTrashHand.removeCard(card);
        string[] phomDaHa = {nick, phomIndex};
        // A card id maps to exactly one destination; sending the same id twice would overwrite the
        // entry.
        cardSendedData[card.cardId] = phomDaHa;
    }

    /// <summary>
    /// Exact inverse of sendCardToOtherMatch: takes the card back out of the laid match by id and
    /// returns it to the player's leftover.
    /// </summary>
    public static void undoSentCardFromOtherPlayerMatch(int cardId, Hand playerTrashHand, Dictionary<string, List<Hand>> allPhomDaHa, string nick, string phomIndex)
    {
        // The recorded key and index must still point at the same match, so the laid match lists
        // must not be reordered between send and undo.
        Hand phomHienTai = allPhomDaHa[nick][int.Parse(phomIndex)];
        Card card = phomHienTai.getCard(cardId);
        phomHienTai.removeCard(card);
        phomHienTai.sortByValue();
        playerTrashHand.addCard(card);
    }

    /// <summary>
    /// Wraps the card list in a Hand before checking.
    /// </summary>
    public static bool checkAbleToSend(List<Card> playerTrashHand, Dictionary<string, List<Hand>> allPhomDaHa) {
        return checkAbleToSend(new Hand(0, playerTrashHand), allPhomDaHa);
    }

    /// <summary>
    /// True as soon as any single leftover card fits any laid match of any type; nothing is moved.
    /// </summary>
    public static bool checkAbleToSend(Hand playerTrashHand, Dictionary<string, List<Hand>> allPhomDaHa)
    {
        for (int i = 0, iCount = playerTrashHand.Count; i < iCount; i++)
        {
            Card card = playerTrashHand[i];
            // MATCH_TYPE_NONE makes checkCardCanBeSend accept matches of every type.
            if (checkCardCanBeSend(card, allPhomDaHa, LogicUtility.Constant.MATCH_TYPE_NONE) != null)// match type = 0: type bất kì
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the owner key and the match index as text for the first laid match the card fits, or
    /// null if none fits.
    /// </summary>
    public static string[] checkCardCanBeSend(Card card, Dictionary<string, List<Hand>> allPhomDaHa, int matchType)
    {
        foreach (KeyValuePair<string, List<Hand>> entry in allPhomDaHa)
        {
            List<Hand> phoms = entry.Value;
            for (int i = 0, iCount = phoms.Count; i < iCount; i++) {
                Hand phom = phoms[i];
                // MATCH_TYPE_NONE switches off type filtering; any other value keeps only matches
                // of exactly that type.
                if (matchType != LogicUtility.Constant.MATCH_TYPE_NONE &&
                    phom.getMatchType() != matchType)
                    continue;
                // Stops at the first fit, so a card that fits several matches always goes to the
                // earliest one seen.
                if (checkCardAddToMatch(card, phom))
                {
                    // The index is stored as a string so both parts fit in one string array.
                    string[] result = {entry.Key, i.ToString()};
                    return result;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Decides if one card extends a laid match, reading only the match's first and last cards.
    /// </summary>
    public static bool checkCardAddToMatch(Card card, Hand phomHienTai)
    {
        // A set accepts any card of the same value as its first card.
        if (phomHienTai.getMatchType() == LogicUtility.Constant.MATCH_TYPE_KIND)
        {
            return card.getValue() == phomHienTai[0].getValue();
        }
        else
        {
            // Every match that is not a set is treated as a run: same suit as the first card and
            // value one below the first or one above the last, so the match must be sorted by
            // value; for example a run 4-5-6 accepts 3 or 7 of its suit.
            return card.getTypeInt() == phomHienTai[0].getTypeInt() &&
                (card.getValue() == phomHienTai[0].getValue() - 1 || card.getValue() == phomHienTai[phomHienTai.Count - 1].getValue() + 1);
        }
    }

    /*******************************************************
     * phần xử lý check quân bài có thể ăn được hay ko
     ******************************************************/
    public static Hand[] getWinCardMatch(List<Card> playerHand, List<int> winCards) {
        // Wraps the card list in a Hand before searching.
        return getWinCardMatch(new Hand(0, playerHand), winCards);
    }

    public static Hand[] getWinCardMatch(Hand playerHand, string[] winCards) {
        // Converts win-card strings with the hand's own gameID.
        return getWinCardMatch(playerHand, LogicUtility.GetCardsIdFromString(playerHand.gameID, winCards));
    }

    /// <summary>
    /// Builds, for each win card, the match it forms within the hand; the array lines up index by
    /// index with winCards.
    /// </summary>
    public static Hand[] getWinCardMatch(Hand playerHand, List<int> winCards)
    {
        // An entry stays null when that win card is not in the hand.
        Hand[] result = new Hand[winCards.Count];
        for (int i = 0, iCount = winCards.Count; i < iCount; i++) {
            result[i] = getPossibleTakenMatch(winCards[i], playerHand, winCards);
        }
        return result;
    }

    /// <summary>
    /// Wraps the card list in a Hand before checking.
    /// </summary>
    public static int checkAbleToTake(Card card, List<Card> playerHand, List<int> winCards, Hand[] winCardsMatch) {
        return checkAbleToTake(card, new Hand(0, playerHand), winCards, winCardsMatch);
    }

    public static int checkAbleToTake(Card card, Hand playerHand, string[] winCards, Hand[] winCardsMatch) {
        return checkAbleToTake(card, playerHand, LogicUtility.GetCardsIdFromString(playerHand.gameID, winCards), winCardsMatch);
    }

    /// <summary>
    /// Turns the match a candidate card could join into a response code for its type; no match or
    /// an empty one gives the no-match code.
    /// </summary>
    public static int checkAbleToTake(Card card, Hand playerHand, List<int> winCards, Hand[] winCardsMatch)
    {
        // Passing null for winCardsMatch makes getFreePossibleMatch compute the win-card matches
        // itself.
        Hand possibleMatch = getFreePossibleMatch(card, playerHand, winCards, winCardsMatch);
        if (possibleMatch == null) {
            return LogicUtility.RES_CODE.FAILED_TALA_CARD_NO_MATCH_UP;
        }
        switch (possibleMatch.getMatchType()) {
            case LogicUtility.Constant.MATCH_TYPE_CROSS: return LogicUtility.RES_CODE.TALA_CARD_TAKE_CROSS;
            case LogicUtility.Constant.MATCH_TYPE_KIND: return LogicUtility.RES_CODE.TALA_CARD_TAKE_KIND;
            case LogicUtility.Constant.MATCH_TYPE_STRAIGHT: return LogicUtility.RES_CODE.TALA_CARD_TAKE_STRAIGHT;
            default: return LogicUtility.RES_CODE.FAILED_TALA_CARD_NO_MATCH_UP;
        }
    }

    /*******************************************************
     * phần lấy sắp xếp bài và quân bài lấy cho đẹp
     ******************************************************/
#region TAKEABLE_CARD

    public static Hand getTakableCard(Card card, Hand playerHand, List<int> winCards) {
        // Passes null so the win-card matches are computed on demand further down.
        return getTakableCard(card, playerHand, winCards, null);
    }

    public static Hand getTakableCard(Card card, Hand playerHand, string[] winCards) {
        return getTakableCard(card, playerHand, LogicUtility.GetCardsIdFromString(playerHand.gameID, winCards));
    }

    /// <summary>
    /// Returns the match the card would form if taken, or null when it can form none without
    /// breaking a win-card match.
    /// </summary>
    public static Hand getTakableCard(Card card, Hand playerHand, List<int> winCards, Hand[] winCardsMatch) {
        //sub function hỗ trợ lại cho hàm checkAbleToTake
        Hand possibleMatch = getFreePossibleMatch(card, playerHand, winCards, winCardsMatch);
        if (possibleMatch == null || possibleMatch.getMatchType() == LogicUtility.Constant.MATCH_TYPE_NONE) {
            return null;
        }

        Hand result = possibleMatch;
        // A cross is ambiguous, so taking is simulated: the card is added to a copy of the hand as
        // an extra win card and the full search decides which match it ends up in.
        if (possibleMatch.getMatchType() == LogicUtility.Constant.MATCH_TYPE_CROSS) {
            // The copy keeps the simulation from changing the caller's hand.
            Hand checkHand = new Hand(0, playerHand);
            List<int> checkWinCards = new List<int>(winCards);
            // Adding the card as a win card forces the search to keep it in a match, as a taken
            // card must be.
            checkWinCards.Add(card.cardId);
            checkHand.addCard(card);
            MatchResult matchResult = getAvailableMatch(checkHand, checkWinCards);
            for (int i = 0, iCount = matchResult.resultMatchs.Count; i < iCount; i++) {
                Hand match = matchResult.resultMatchs[i];
                // Uses the first chosen match containing the card; if none does, the cross found
                // earlier is returned unchanged.
                if (match.IndexOf(card) != -1) {
                    result = match;
                    break;
                }
            }
        }
        
        return result;
    }

    /// <summary>
    /// Converts win-card strings with the hand's own gameID.
    /// </summary>
    public static Hand getFreePossibleMatch(Card card, Hand playerHand, string[] winCards, Hand[] winCardsMatch) {
        return getFreePossibleMatch(card, playerHand, LogicUtility.GetCardsIdFromString(playerHand.gameID, winCards), winCardsMatch);
    }

    /// <summary>
    /// Finds a match for the card, drops every other card in it that the win-card matches cannot
    /// spare, and searches again with what remains.
    /// </summary>
    public static Hand getFreePossibleMatch(Card card, Hand playerHand, List<int> winCards, Hand[] winCardsMatch)
    {
        //một sub function nữa cũng hỗ trợ lại cho checkAbleToTake
        Hand possibleMatch = getPossibleMatch(card, playerHand, winCards);

        // A match of type none is treated the same as no match.
        if (possibleMatch == null || possibleMatch.getMatchType() == LogicUtility.Constant.MATCH_TYPE_NONE) {
            return null;
        }

        // Computed here only when the caller has not already done so, saving repeated work in
        // loops.
        if (winCardsMatch == null) {
            winCardsMatch = getWinCardMatch(playerHand, winCards);
        }
        
        // Shared across the loop so checkCardUseable_CrossCross can mark cards for the rest of
        // this check.
        Hand allInvalid = new Hand(0);
        Hand validCards = new Hand(0);
        for (int i = 0, iCount = possibleMatch.Count; i < iCount; i++) {
            Card c = possibleMatch[i];
            if (c == card) {
                continue;
            }
            // A positive code means the card can leave its win-card match; the candidate card
            // itself is skipped above, since it is not in the hand.
            int isValid = checkCardUseable(c, winCards, winCardsMatch, allInvalid);
            if (isValid > 0) {
                validCards.addCard(c);
            }
        }
        // The card is not among validCards, so getPossibleMatch needs at least two of them to
        // return a match.
        return getPossibleMatch(card, validCards, winCards);
    }

    /// <summary>
    /// Same check without tracking cards ruled out by two crosses.
    /// </summary>
    public static int checkCardUseable(Card card, List<int> winCards, Hand[] winCardsMatch) {
        return checkCardUseable(card, winCards, winCardsMatch, null);
    }

    /// <summary>
    /// Returns a positive code when the card can be used in a new match without breaking the match
    /// of any win card, and a code of zero or below otherwise.
    /// </summary>
    public static int checkCardUseable(Card card, List<int> winCards, Hand[] winCardsMatch, Hand crossCrossSameKindInvalidCards) {
        // A win card is never free for another match.
        if (checkCardIsWinCards(card, winCards)) {
            return LogicUtility.RES_CODE.FAILED_TALA_TAKEN_CARD;
        }
        // The check depends on how many win cards the player holds; any count other than 0 to 3
        // falls through to the uncaught-error code.
        switch (winCards.Count) {
            case 0: {
                    return LogicUtility.RES_CODE.TALA_CARD_NO_TAKEN_CARD;
                }
            case 1: {
                    // With one win card only its own match has to survive.
                    return checkCardUseable_SingleMatch(card, winCards, winCardsMatch[0]);
                }
            case 2: {
                    Hand winCardMatch1 = winCardsMatch[0];
                    Hand winCardMatch2 = winCardsMatch[1];
                    // If one win card formed no match, only the other win card's match has to
                    // survive.
                    if (winCardMatch1 == null) {
                        return checkCardUseable_SingleMatch(card, winCards, winCardMatch2);
                    }
                    if (winCardMatch2 == null) {
                        return checkCardUseable_SingleMatch(card, winCards, winCardMatch1);
                    }

                    // A card that is in neither win-card match cannot break either of them.
                    if (winCardMatch1.IndexOf(card) == -1 && winCardMatch2.IndexOf(card) == -1) {
                        return LogicUtility.RES_CODE.TALA_CARD_NOT_IN_ANY_TAKEN_MATCH;
                    }

                    int matchType1 = winCardMatch1.getMatchType();
                    int matchType2 = winCardMatch2.getMatchType();
                    // Cards that both win-card matches contain; their number and kind pick which
                    // helper handles the overlap.
                    Hand hand = LogicUtility.getSameElement(winCardMatch1, winCardMatch2);
                    
                    // Two win-card matches with no card in common are checked one at a time, and
                    // both must allow the card.
                    if (hand.Count == 0) {//2 phỏm hoàn toàn ko đính piệt gì vs nhau
                        Hand[] hands = new Hand[] { winCardMatch1, winCardMatch2 };
                        return checkCardUseable_MultiMatchNoCollide(card, winCards, hands);
                    }
                    // Both match types are folded into one number, the first type in the tens
                    // digit, so a single switch covers each ordered pair.
                    switch (matchType1 * 10 + matchType2) {
                        case LogicUtility.MATCH_TYPE_TALA.KIND_KIND: return LogicUtility.RES_CODE.FAILED_TALA_UNCAUGHT_ERROR;
                        case LogicUtility.MATCH_TYPE_TALA.STRAIGHT_STRAIGHT: {
                                return checkCardUseable_TwoStraight(card, winCards, winCardMatch1, winCardMatch2);
                            }
                        case LogicUtility.MATCH_TYPE_TALA.STRAIGHT_KIND:
                        case LogicUtility.MATCH_TYPE_TALA.KIND_STRAIGHT: {
                                Hand straightMatch;
                                Hand kindMatch;
                                //2 phỏm tách biệt nha;
                                if (matchType1 == LogicUtility.Constant.MATCH_TYPE_KIND) {
                                    straightMatch = winCardMatch2;
                                    kindMatch = winCardMatch1;
                                } else {
                                    straightMatch = winCardMatch1;
                                    kindMatch = winCardMatch2;
                                }
                                return checkCardUseable_StraightKind(card, winCards, straightMatch, kindMatch, hand);
                            }
                        case LogicUtility.MATCH_TYPE_TALA.STRAIGHT_CROSS:
                        case LogicUtility.MATCH_TYPE_TALA.CROSS_STRAIGHT: {
                                Hand straightMatch;
                                Hand crossMatch;
                                //2 phỏm tách biệt nha;
                                if (matchType1 == LogicUtility.Constant.MATCH_TYPE_CROSS) {
                                    crossMatch = winCardMatch1;
                                    straightMatch = winCardMatch2;
                                } else {
                                    crossMatch = winCardMatch2;
                                    straightMatch = winCardMatch1;
                                }
                                return checkCardUseable_StraightCross(card, winCards, straightMatch, crossMatch, hand);
                            }
                        case LogicUtility.MATCH_TYPE_TALA.KIND_CROSS:
                        case LogicUtility.MATCH_TYPE_TALA.CROSS_KIND: {
                                Hand kindMatch;
                                Hand crossMatch;
                                //2 phỏm tách biệt nha;
                                if (matchType1 == LogicUtility.Constant.MATCH_TYPE_CROSS) {
                                    crossMatch = winCardMatch1;
                                    kindMatch = winCardMatch2;
                                } else {
                                    crossMatch = winCardMatch2;
                                    kindMatch = winCardMatch1;
                                }
                                return checkCardUseable_KindCross(card, winCards, kindMatch, crossMatch, hand);
                            }
                        case LogicUtility.MATCH_TYPE_TALA.CROSS_CROSS: {
                                return checkCardUseable_CrossCross(card, winCards, winCardMatch1, winCardMatch2, hand, crossCrossSameKindInvalidCards);
                            }
                        default: {
                                return LogicUtility.RES_CODE.FAILED_TALA_UNCAUGHT_ERROR;
                            }
                    }
                }
            case 3: {
                    // With three win cards, any card inside any win-card match is refused
                    // outright.
                    for (int i = 0, iCount = winCardsMatch.Length; i < iCount; i++)
                    {
                        if (winCardsMatch[i] != null && winCardsMatch[i].IndexOf(card) != -1) {
                            return LogicUtility.RES_CODE.FAILED_TALA_TAKEN_CARD;
                        }
                    }
                    return LogicUtility.RES_CODE.TALA_CARD_NOT_IN_ANY_TAKEN_MATCH;
                }
        }
        // Reached for win-card counts above three.
        return LogicUtility.RES_CODE.FAILED_TALA_UNCAUGHT_ERROR;
    }

    /**
     * Check Combo số
     */
    public static int checkCardUseable_CrossCross(Card card, List<int> winCards, Hand crossMatch1, Hand crossMatch2, Hand sameCards, Hand crossCrossSameKindInvalidCards) {
        // Fewer than two shared cards between the two crosses leave enough room, so the card is
        // allowed.
        switch (sameCards.Count) {
            case 0:
            case 1: {
                    return LogicUtility.RES_CODE.TALA_CROSS_CROSS_USABLE_1;
                }
            default: {
                    Card card1 = sameCards[0];
                    Card card2 = sameCards[1];
                    // Two shared cards of the same value means the crosses' sets overlap.
                    if (card1.getValue() == card2.getValue()) {
                        // A card in the first cross's set is refused.
                        if (crossMatch1.kindHand.IndexOf(card) != -1) {
                            return LogicUtility.RES_CODE.FAILED_TALA_CROSS_CROSS_1;
                        }

                        //kiểm tra trường hợp đang xử lý có phải là trường hợp không quan trọng
                        //trường hợp ko quan trọng là khi 1 card tồn tại trên 2 phỏm kind đã bị quăng
                        if (crossCrossSameKindInvalidCards != null && crossCrossSameKindInvalidCards.IndexOf(card) != -1) {
                            // This card was marked by an earlier call in the same check as the
                            // twin of a card already allowed, so it is refused.
                            return LogicUtility.RES_CODE.FAILED_TALA_CROSS_CROSS_2;
                        }

                        // Picks the run that contains the card as straightMatch and the other
                        // cross's run as anotherMatch.
                        Hand straightMatch = crossMatch1.straightHand;
                        Hand anotherMatch = crossMatch2.straightHand;
                        
                        if (straightMatch.IndexOf(card) == -1) {
                            straightMatch = crossMatch2.straightHand;
                            anotherMatch = crossMatch1.straightHand;
                        }
                        
                        // Looks for the card of the same value in the other run's suit.
                        int cardId = LogicUtility.GetCardIdFromString(0, "" + card.getValue() + anotherMatch[0].getType());
                        Card sameStraightCard = anotherMatch.getCard(cardId);
                        // If the other run has no card of that value, the card can go without
                        // conflict.
                        if (sameStraightCard == null) {
                            return LogicUtility.RES_CODE.TALA_CROSS_CROSS_USABLE_2;
                        }
                        // Allowed if removing this card from its run, or its twin from the other
                        // run, still leaves that run valid.
                        int res1 = checkCardUseable_SingleMatch(card, winCards, straightMatch);
                        int res2 = checkCardUseable_SingleMatch(sameStraightCard, winCards, anotherMatch);
                        if (res1 > 0 || res2 > 0) {
                            return LogicUtility.RES_CODE.TALA_CROSS_CROSS_USABLE_3;
                        }

                        // Otherwise the twin is marked, so when getFreePossibleMatch reaches it
                        // later in the same check it is refused.
                        if (crossCrossSameKindInvalidCards != null) {
                            crossCrossSameKindInvalidCards.addCard(sameStraightCard);
                        }
                        return LogicUtility.RES_CODE.TALA_CROSS_CROSS_USABLE_4;
                    } else {
                        // Shared cards of different values but the same suit means the crosses
                        // overlap along one run, which is allowed.
                        if (card1.getTypeInt() == card2.getTypeInt()) {
                            return LogicUtility.RES_CODE.TALA_CROSS_CROSS_USABLE_5;
                        }
                        // A card that is not one of the shared cards is allowed.
                        if (sameCards.IndexOf(card) == -1) {
                            return LogicUtility.RES_CODE.TALA_CROSS_CROSS_USABLE_6;
                        }
                        // Picks the set that contains the card and the other cross's run.
                        Hand kindMatch = crossMatch1.kindHand;
                        Hand straightMatch = crossMatch2.straightHand;
                        if (kindMatch.IndexOf(card) == -1) {
                            kindMatch = crossMatch2.kindHand;
                            straightMatch = crossMatch1.straightHand;
                        }
                        // A shared card is allowed if the set or the run it belongs to survives
                        // without it; otherwise it is refused.
                        int res1 = checkCardUseable_SingleMatch(card, winCards, kindMatch);
                        int res2 = checkCardUseable_SingleMatch(card, winCards, straightMatch);
                        if (res1 > 0 || res2 > 0) {
                            return LogicUtility.RES_CODE.TALA_CROSS_CROSS_USABLE_7;
                        }
                        return LogicUtility.RES_CODE.FAILED_TALA_CROSS_CROSS_3;
                    }
                }
        }
    }

    /// <summary>
    /// Handles a set match and a cross match built around the two win cards.
    /// </summary>
    public static int checkCardUseable_KindCross(Card card, List<int> winCards, Hand kindMatch, Hand crossMatch, Hand sameCards) {
        switch (sameCards.Count) {
            case 0: {
                    // With nothing shared, both matches must allow the card.
                    Hand[] matchs = new Hand[] {kindMatch, crossMatch};
                    return checkCardUseable_MultiMatchNoCollide(card, winCards, matchs);
                }
            case 1: {
                    // One shared card: if the set or the cross's run can give it up, the full
                    // cross is checked; otherwise the cross's set part is checked instead.
                    Card sameCard = sameCards[0];
                    int res1 = checkCardUseable_SingleMatch(sameCard, winCards, kindMatch);
                    int res2 = checkCardUseable_SingleMatch(sameCard, winCards, crossMatch.straightHand);
                    if (res1 > 0 || res2 > 0) {
                        Hand[] matchs = new Hand[] { kindMatch, crossMatch};
                        return checkCardUseable_MultiMatchNoCollide(card, winCards, matchs);
                    } else {
                        Hand[] matchs = new Hand[] { kindMatch, crossMatch.kindHand };
                        return checkCardUseable_MultiMatchNoCollide(card, winCards, matchs);
                    }
                }
            default: {
                    // With two or more shared cards, only cards outside the overlap are
                    // considered, and only the cross's run decides.
                    if (sameCards.IndexOf(card) == -1) {
                        return checkCardUseable_SingleMatch(card, winCards, crossMatch.straightHand);
                    } else {
                        return LogicUtility.RES_CODE.FAILED_TALA_KIND_CROSS_1;
                    }
                }
        }
    }
    
    /// <summary>
    /// Handles a run match and a cross match built around the two win cards.
    /// </summary>
    public static int checkCardUseable_StraightCross(Card card, List<int> winCards, Hand straightMatch, Hand crossMatch, Hand sameCards) {
        int countSameCard = sameCards.Count;
        // Special rules apply when the card sits in the cross's set part.
        if (crossMatch.kindHand.IndexOf(card) != -1) {
            // A set of four can lose a card and still be a set.
            if (crossMatch.kindHand.Count == 4) {
                return LogicUtility.RES_CODE.TALA_STRAIGHT_CROSS_USABLE_1;
            }
            // When both runs share a suit, the card is allowed only if the two runs together span
            // six or more cards, enough for two runs.
            if (crossMatch.straightHand[0].getTypeInt() == straightMatch[0].getTypeInt()) {
                Hand hand = getSameCardsTwoStraight(straightMatch, crossMatch.straightHand);
                if (hand.Count >= 6) {
                    return LogicUtility.RES_CODE.TALA_STRAIGHT_CROSS_USABLE_1;
                } else {
                    return LogicUtility.RES_CODE.FAILED_TALA_STRAIGHT_CROSS_1;
                }
            }
        }
        // With exactly one shared card that neither the run nor the cross's set can give up, both
        // runs must allow the card.
        if (countSameCard == 1) {
            Card sameCard = sameCards[0];
            int res1 = checkCardUseable_SingleMatch(sameCard, winCards, straightMatch);
            int res2 = checkCardUseable_SingleMatch(sameCard, winCards, crossMatch.kindHand);
            if (res1 <= 0 && res2 <= 0) {
                Hand[] matchs = new Hand[] { straightMatch, crossMatch.straightHand };
                return checkCardUseable_MultiMatchNoCollide(card, winCards, matchs);
            }
        }
        // In every other case only the run decides.
        return checkCardUseable_SingleMatch(card, winCards, straightMatch);
    }

    /// <summary>
    /// Handles one run and one set; sameCards must hold at least one card, which the caller ensures
    /// before reaching here.
    /// </summary>
    public static int checkCardUseable_StraightKind(Card card, List<int> winCards, Hand straightMatch, Hand kindMatch, Hand sameCards) {
        // res1 and res2 say whether the shared card can leave the run or the set; res3 and res4
        // say the same for the candidate card.
        Card sameCard = sameCards[0];
        int res1 = checkCardUseable_SingleMatch(sameCard, winCards, straightMatch);
        int res2 = checkCardUseable_SingleMatch(sameCard, winCards, kindMatch);

        int res3 = checkCardUseable_SingleMatch(card, winCards, straightMatch);
        int res4 = checkCardUseable_SingleMatch(card, winCards, kindMatch);

        // The candidate card must be spare for both matches before anything else is checked.
        if (res3 > 0 && res4 > 0) {
            // For a card in the run: allowed if the shared card can leave the set, or else if the
            // run still holds three cards after losing both the shared card and this one.
            if (straightMatch.IndexOf(card) != -1) {
                if (res2 > 0) {
                    return res2;
                }
                if (res1 > 0) {
                    // checkStraightWithoutCards rebuilds the run around its win card after
                    // removing both cards.
                    return checkStraightWithoutCards(straightMatch, new Card[] { sameCard, card }, winCards);
                }
                return LogicUtility.RES_CODE.FAILED_TALA_STRAIGHT_1;
            }
            // For a card in the set: the shared card must be able to leave both matches.
            if (res1 > 0 && res2 > 0) {
                return res1;
            }
            return LogicUtility.RES_CODE.FAILED_TALA_KIND_1;
        }
        return LogicUtility.RES_CODE.FAILED_TALA_MULTI_MATCH;
    }

    #region MULTI_MATCH
    /// <summary>
    /// Tests whether a run still holds a valid run of three or more around its win card after the
    /// given cards are removed.
    /// </summary>
    public static int checkStraightWithoutCards(Hand straightMatch, Card[] cards, List<int> winCards) {
        Hand checkMatch = new Hand(0, straightMatch);
        for (int i = 0, iCount = cards.Length; i < iCount; i++) {
            checkMatch.removeCard(cards[i]);
        }
        // Rebuilt around the original match's win card, since only the cards linked to it count.
        checkMatch = getStraightCards(straightMatch.winCard, checkMatch, winCards);
        if (checkMatch != null && checkMatch.Count >= 3) {
            return LogicUtility.RES_CODE.TALA_STRAIGHT_USABLE_1;
        }
        return LogicUtility.RES_CODE.FAILED_TALA_STRAIGHT_2;
    }

    /// <summary>
    /// Concatenates the two runs, calls removeCard on the result for every card both contain, and
    /// returns the result sorted by value, not the shared cards.
    /// </summary>
    public static Hand getSameCardsTwoStraight(Hand straightMatch1, Hand straightMatch2) {
        Hand sameCards = LogicUtility.getSameElement(straightMatch1, straightMatch2);
        Hand mergedMatch = new Hand(0, straightMatch1);
        mergedMatch.addCards(straightMatch2);
        for (int i = 0, iCount = sameCards.Count; i < iCount; i++) {
            mergedMatch.removeCard(sameCards[i]);
        }
        // Sorting lets callers read positions in the result as positions along the suit.
        mergedMatch.sortByValue();
        return mergedMatch;
    }

    /// <summary>
    /// Handles two runs built around the two win cards whose merged span is measured by
    /// getSameCardsTwoStraight.
    /// </summary>
    public static int checkCardUseable_TwoStraight(Card card, List<int> winCards, Hand straightMatch1, Hand straightMatch2) {
        Hand mergedMatch = getSameCardsTwoStraight(straightMatch1, straightMatch2);

        int count = mergedMatch.Count;

        // Six or fewer merged cards cannot hold two runs of three once a card is taken away.
        if (count <= 6) {
            return LogicUtility.RES_CODE.FAILED_TALA_STRAIGHT_STRAIGHT_1;
        }
        // Positions of both win cards in the merged span, used to see which part the card cuts
        // off.
        int index01 = mergedMatch.getCardIndex(winCards[0]);
        int index02 = mergedMatch.getCardIndex(winCards[1]);
        int indexCard = mergedMatch.IndexOf(card);

        int min = Mathf.Min(index01, index02);
        int max = Mathf.Max(index01, index02);
        

        int smaller = count;
        bool usable = false;
        // Below both win cards, taking the card cuts off it and every card below it, indexCard + 1
        // cards; above both, it cuts off itself and every card above it.
        if (indexCard < min) {
            smaller = indexCard + 1;
        } else if (indexCard < max) {
            // Between the win cards, at least three cards must remain on each side of it.
            if (indexCard >= 3 && indexCard < count - 3) {
                usable = true;
            }
        } else {
            smaller = count - indexCard;
        }

        // Example: eight merged cards, win cards at positions 2 and 5, card at position 0: smaller
        // = 1 and 8 - 1 = 7 >= 6, so usable. A card missing from the span has index -1, so smaller
        // = 0 and the count alone, already above six, makes it usable.
        usable = usable || count - smaller >= 6;

        if (usable) {
            return LogicUtility.RES_CODE.TALA_STRAIGHT_STRAIGHT_USABLE_1;
        }
        return LogicUtility.RES_CODE.FAILED_TALA_STRAIGHT_STRAIGHT_2;
    }

    /// <summary>
    /// The card is allowed only if every given match allows it.
    /// </summary>
    public static int checkCardUseable_MultiMatchNoCollide(Card card, List<int> winCards, Hand[] matchs) {
        bool allOk = true;
        for (int i = 0; i < matchs.Length; i++)
        {
            int res = checkCardUseable_SingleMatch(card, winCards, matchs[i]);
            // Every match is still checked even after one refuses.
            allOk = res > 0 && allOk;
        }
        if (allOk) {
            return LogicUtility.RES_CODE.TALA_MULTI_MATCH;
        }
        return LogicUtility.RES_CODE.FAILED_TALA_MULTI_MATCH;
    }
    #endregion

    /// <summary>
    /// Decides whether a card can leave the single match built around one win card while that match
    /// stays valid.
    /// </summary>
    public static int checkCardUseable_SingleMatch(Card card, List<int> winCards, Hand winCardMatch)
    {
        //trường hợp đặc biệt lỗi
        if (checkCardIsWinCards(card, winCards)) {
            return LogicUtility.RES_CODE.FAILED_TALA_TAKEN_CARD;
        }

        // A missing match means there is nothing to protect.
        if (winCardMatch == null) {
            return LogicUtility.RES_CODE.TALA_CARD_NO_TAKEN_CARD;
        }

        // A card outside the match does not affect it.
        if (winCardMatch.IndexOf(card) == -1) {
            return LogicUtility.RES_CODE.TALA_CARD_NOT_IN_TAKEN_MATCH;
        }

        switch (winCardMatch.getMatchType()) {
            case LogicUtility.Constant.MATCH_TYPE_KIND: {
                    // A set of three cannot lose a card; a set of four can.
                    if (winCardMatch.Count == 3) {
                        return LogicUtility.RES_CODE.FAILED_TALA_KIND_1;
                    }
                    return LogicUtility.RES_CODE.TALA_KIND_USABLE_1;
                }
            case LogicUtility.Constant.MATCH_TYPE_STRAIGHT: {
                    // A run of three cannot lose a card.
                    int matchCount = winCardMatch.Count;
                    if (matchCount == 3) {
                        return LogicUtility.RES_CODE.FAILED_TALA_STRAIGHT_1;
                    }
                    int cardIndex, cutCount;
                    //match kiểu straight
                    cardIndex = winCardMatch.IndexOf(card);
                    // Removing a card also drops every card on its far side from the win card,
                    // since those are no longer linked to it.
                    int winCardIndex = winCardMatch.IndexOf(winCardMatch.winCard);
                    // Example: run 3-4-5-6-7 with win card 5 at index 2: taking 4 (index 1) cuts 2
                    // cards and leaves 3, so it is allowed; for 3-4-5-6 with win card 5, taking 4
                    // leaves 2 and is refused while taking 6 leaves 3.
                    if (cardIndex < winCardIndex) {
                        cutCount = cardIndex + 1;
                    } else {
                        cutCount = matchCount - cardIndex;
                    }
                    // At least three cards must remain for the match to stay valid.
                    int remain = matchCount - cutCount;
                    if (remain < 3) {
                        return LogicUtility.RES_CODE.FAILED_TALA_STRAIGHT_2;
                    }
                    return LogicUtility.RES_CODE.TALA_STRAIGHT_USABLE_1;
                }
            case LogicUtility.Constant.MATCH_TYPE_CROSS: {
                    return LogicUtility.RES_CODE.TALA_CROSS_USABLE_1;
                }
        }
        return LogicUtility.RES_CODE.FAILED_TALA_UNCAUGHT_ERROR;
    }
#endregion
    /*******************************************************
     * SUB-FUNCTION
     ******************************************************/

    /* getPossibleTakenMatch(): 
     *          trả về phỏm nếu đc fix phỏm và lấy, nếu ko lúc là đi đánh, trả về NULL
     */
    public static Hand getPossibleTakenMatch(int winCard, Hand playerHand, List<int> winCards)
    {
        // Returns null when the win card is not in the hand.
        Card Win = playerHand.getCard(winCard);
        if (Win == null)
        {
            return null;
        }
        // The match is searched from the win card, so it always contains it when one is found.
        Hand possibleMatch = getPossibleMatch(Win, playerHand, winCards);
        if (possibleMatch == null) {
            return null;
        }
        // Stamps the win card on the match, and on both halves of a cross, for the later usability
        // checks that read winCard.
        possibleMatch.winCard = Win;
        // The halves are separate Hand objects, so they need the stamp as well.
        if (possibleMatch.getMatchType() == LogicUtility.Constant.MATCH_TYPE_CROSS)
        {
            possibleMatch.straightHand.winCard = Win;
            possibleMatch.kindHand.winCard = Win;
        }
        return possibleMatch;
    }

    /* getPossibleMatch():
     *              tìm phỏm trong 1 tay bài, đầu tiên thì tìm từ cardId, nếu ko đc thì lại find ở Card khác
     */
    public static Hand getPossibleMatch(int cardId, Hand cardArray, List<int> winCards)
    {
        // Returns null when the id is not in the array.
        Card card = cardArray.getCard(cardId);
        if (card == null)
        {
            return null;
        }
        return getPossibleMatch(card, cardArray, winCards);
    }

    /* getPossibleMatch():
     *              tìm phỏm trong 1 tay bài từ 1 Card, nếu ngoài la == NULL thì tìm hết các Card còn lại
     */
    public static Hand getPossibleMatch(Card card, Hand cardArray, List<int> winCards)
    {
        // Without a starting card, the first card that yields any match wins, in array order.
        if (card == null)
        {
            // Each call also recurses with a real card, so there is at most one level of
            // recursion.
            for (int i = 0, iCount = cardArray.Count; i < iCount; i++)
            {
                Hand matchs = getPossibleMatch(cardArray[i], cardArray, winCards);
                if (matchs != null && matchs.getMatchType() != LogicUtility.Constant.MATCH_TYPE_NONE)
                {
                    return matchs;
                }
            }
            return null;
        }

        //khi card nằm trên tay bài và array có 3 card trở nên có thể tạo thành phỏm
        //hoặc khi card ko nằm trên tay bài và có 2 card trở lên cũng có thể tạo thành phom
        if ((cardArray.IndexOf(card) != -1 && cardArray.Count >= 3) || (cardArray.IndexOf(card) == -1 && cardArray.Count >= 2))
        {
            // A card from the array needs two partners, so three cards in all; a card from
            // outside, such as one about to be taken, needs two cards in the array.
            Hand slicedMatchStraight = getStraightCards(card, cardArray, winCards);
            Hand slicedMatchKind = getSameKindCards(card, cardArray, winCards);

            Hand retHand = new Hand(0);
            // Sets are filled first so that a card forming both a set and a run gives a cross.
            if (slicedMatchKind != null && slicedMatchKind.Count >= 3)
            {
                retHand.setMatchType(LogicUtility.Constant.MATCH_TYPE_KIND);
                retHand.addCards(slicedMatchKind);
            }
            // Both parts hold three or more, so the result is a cross containing the set followed
            // by the run.
            if (slicedMatchStraight != null && slicedMatchStraight.Count >= 3)
            {
                if (retHand.getMatchType() == LogicUtility.Constant.MATCH_TYPE_NONE)
                {
                    retHand.setMatchType(LogicUtility.Constant.MATCH_TYPE_STRAIGHT);
                }
                else
                {
                    retHand.setMatchType(LogicUtility.Constant.MATCH_TYPE_CROSS);
                    // The starting card is in both parts, so one copy is removed here before the
                    // run is added, leaving it in the result once.
                    retHand.removeCard(card);//nếu combo kind_straight thì có thể remove winCard ở straight vì kind đã nó dìu dắt rùi
                }
                retHand.addCards(slicedMatchStraight);
            }
            // A cross keeps its two parts separately, so overlap handling can look at the set and
            // the run one by one.
            if (retHand.getMatchType() == LogicUtility.Constant.MATCH_TYPE_CROSS) {
                retHand.kindHand = slicedMatchKind;
                retHand.straightHand = slicedMatchStraight;
                retHand.straightHand.setMatchType(LogicUtility.Constant.MATCH_TYPE_STRAIGHT);
                retHand.kindHand.setMatchType(LogicUtility.Constant.MATCH_TYPE_KIND);
            }
            // When neither part reaches three, an empty hand of type none is returned instead of
            // null.
            return retHand;
        }
        return null;
    }

    /* getStraightCards(): 
     *                  tìm Straight phỏm từ 1 Card bình thường, trả về ds các card có thể ha
     */
    public static Hand getStraightCards(Card card, Hand handCards, List<int> winCards)
    {
        //khởi tạo Phỏm ban đầu
        Hand bestMatch = new Hand(0, card);
        // Collects every card of the same suit; whether they are consecutive is sorted out
        // afterwards.
        for (int i = 0, iCount = handCards.Count; i < iCount; i++)
        {
            // Two win cards never join the same match, so when both are win cards the other one is
            // skipped.
            Card c = handCards[i];

            //skip nếu bài đang check = card || 2 bài đều là win card của nhau
            if (card == c
                || (checkCardIsWinCards(card, winCards) && checkCardIsWinCards(c, winCards)))
            {
                continue;
            }
            //bắt đầu tìm kiếm các pacy có thể ha card hiện tại
            if (c.getTypeInt() == card.getTypeInt())
            {// cùng type
                bestMatch.addCard(c);
            }
        }

        // Sorting puts the suit in value order, so a run is a block of adjacent positions.
        bestMatch.sortByValue();

        //trả về ds các pacy có thể ha card hiện tại
        return getValidStraightCards(bestMatch, card);
    }

    /// <summary>
    /// Collects every card of the same value as the starting card; no length check is done here.
    /// </summary>
    public static Hand getSameKindCards(Card card, Hand handCards, List<int> winCards)
    {
        //khởi tạo Phỏm ban đầu
        Hand bestMatch = new Hand(0, card);
        for (int i = 0, iCount = handCards.Count; i < iCount; i++)
        {
            Card c = handCards[i];

            //skip nếu bài đang check = card || 2 bài đều là win card của nhau
            if (card == c || (checkCardIsWinCards(card, winCards) && checkCardIsWinCards(c, winCards)))
            {
                continue;
            }
            //bắt đầu tìm kiếm các pacy có thể ha card hiện tại
            if (c.getValue() == card.getValue())
            {// cùng value
                bestMatch.addCard(c);
            }
        }
        // Returns even a one-card result; callers require three or more.
        return bestMatch;
    }

    /// <summary>
    /// Grows a run from the card outward through neighbours that differ by exactly one in value.
    /// </summary>
    public static Hand getValidStraightCards(Hand handCards, Card card)
    {
        //tính toán từ pacy có thể ha card hiện tại
        int index = handCards.IndexOf(card);
        // handCards must be sorted by value, as getStraightCards ensures.
        if (index == -1)
        {
            return null;
        }
        // Example: same-suit cards 4, 5, 6, 7, 9 with the card 6: going up adds 7 and stops at 9,
        // going down adds 5 and 4, giving 4-5-6-7.
        Hand validStraightCards = new Hand(0, card);
        for (int i = index + 1, iCount = handCards.Count; i < iCount; i++)
        {
            if (handCards[i].getValue() == handCards[i - 1].getValue() + 1)
            {
                validStraightCards.addCard(handCards[i]);
            }
            else
            {
                break;
            }
        }
        // Going down compares each card with the one above it, so the walk stops at the first gap.
        for (int i = index - 1; i >= 0; i--)
        {
            if (handCards[i].getValue() == handCards[i + 1].getValue() - 1)
            {
                validStraightCards.addCard(handCards[i]);
            }
            else
            {
                break;
            }
        }
        // The cards were added in two directions, so they are sorted again before returning.
        validStraightCards.sortByValue();
        return validStraightCards;
    }

    /* getPairList(): 
     *              lấy danh sách pahir
     */
    public static Hand getPairList(Hand handCard) {
        // handCard must be sorted by value so equal values sit next to each other.
        Hand pairList = new Hand(0);
        // Adds the last two cards of each run of equal values; for example three cards of one
        // value at positions 0 to 2 give the pair at 1 and 2.
        for (int i = 1, iCount = handCard.Count; i < iCount; i++) {
            if (handCard[i].getValue() == handCard[i - 1].getValue()) {
                // Waiting for the end of the run keeps each value from giving more than one pair.
                if (i == iCount - 1 || handCard[i].getValue() != handCard[i + 1].getValue()) {
                    pairList.addCard(handCard[i - 1]);
                    pairList.addCard(handCard[i]);
                }
            }
        }
        return pairList;
    }

    /// <summary>
    /// Groups cards into chains where each next card is connected to the previous one in the chain;
    /// cards are taken in array order.
    /// </summary>
    public static List<Hand> getConnectedList(Hand handCard)
    {
        List<Hand> handList = new List<Hand>();
        for (int i = 0, iCount = handCard.Count; i < iCount; i++) {
            Card card = handCard[i];
            Hand hand = null;

            // A card that is already in an earlier chain does not start a new one.
            bool alreadyGrouped = false;
            for (int j = 0; j < handList.Count; j++) {
                if (handList[j].getCard(card.cardId) != null) {
                    alreadyGrouped = true;
                    break;
                }
            }
            if (alreadyGrouped) {
                continue;
            }

            // The chain follows the last card added, so it can keep going over gaps of up to two
            // in value.
            Card lastCard = card;
            for (int j = i + 1; j < iCount; j++) {
                Card c = handCard[j];
                // The inner scan does not skip cards already placed in an earlier chain.
                if (isConnected(lastCard, c)) {
                    if (hand == null) {
                        hand = new Hand(0);
                        hand.addCard(lastCard);
                    }
                    lastCard = c;
                    hand.addCard(c);
                }
            }
            // Only chains of two or more cards are kept; a card linked to nothing is left out.
            if (hand != null) {
                handList.Add(hand);
            }
        }
        return handList;
    }

    /// <summary>
    /// Same suit and values at most two apart; a card is also connected to itself.
    /// </summary>
    public static bool isConnected(Card card1, Card card2) {
        return card1.getTypeInt() == card2.getTypeInt() && Mathf.Abs(card1.getValue() - card2.getValue()) <= 2;
    }

    /// <summary>
    /// Resolves each id to the player's Card, or returns null as soon as one id is missing from a
    /// non-empty hand.
    /// </summary>
    public static Hand getCardsFromPlayerHand(int[] cards, List<Card> playerHand)
    {
        Hand myCards = new Hand(0);
        for (int i = 0; i < cards.Length; i++)
        {
            for (int j = 0, jCount = playerHand.Count; j < jCount; j++)
            {
                Card card = playerHand[j];
                if (cards[i] == card.cardId)
                {
                    myCards.addCard(card);
                    break;
                }
                else if (j == jCount - 1)
                {
                    // The last card was reached without finding the id, so the whole lookup fails.
                    return null;
                }
            }
        }
        return myCards;
    }

    public static bool checkCardIsWinCards(Card card, List<int> winCards) {
        // A null or empty list means no card is a win card.
        if (winCards == null || winCards.Count == 0)
        {
            return false;
        }
        for (int i = 0, iCount = winCards.Count; i < iCount; i++) {
            if (card.cardId == winCards[i]) {
                return true;
            }
        }
        return false;
    }
}
