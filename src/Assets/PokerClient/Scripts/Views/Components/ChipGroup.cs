/*
 * Manages the bet chips on a table: one Chip per seat index in a dictionary, plus the chips
 * already gathered into the pot in a list. pushChip creates a seat's chip or adds to it, flying a
 * new chip from the player to the seat's chip spot. collectChip closes each seat chip and moves it
 * into the pot area. sendChipToWinners splits the pot chips among the winners and destroys each
 * one on arrival. Init must run before chips are pushed, because the chip type depends on the
 * table money. maxChipValue tracks the highest seat total for getCurrentBetMoney.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChipGroup : MonoBehaviour {

    public GameObject chipPrefab;
    public GameObject pot;
    public Image background;
    public Text potMoneyText;
    public Transform chipPosition;

    /// <summary>
    /// Keyed by seat position index, with at most one chip per seat.
    /// </summary>
    Dictionary<int, Chip> playerChipArray = new Dictionary<int, Chip>();
    List<Chip> potChipArray = new List<Chip>();
    /// <summary>
    /// Chip type thresholds, as multiples of the table's minimum money.
    /// </summary>
    int[] valueMultiplyArray = new int[] { 2, 5, 10, 50};
    public CasinoController casino;
    public int maxChipValue;
    int currentMinMoney;

    // Use this for initialization
    void Start () {
        Clear();
    }
	
    void Update () {
		
	}

    public void Init(CasinoController currentCasino){
        this.casino = currentCasino;
        currentMinMoney = casino.tableInfo.moneyTable;
    }

    public void Clear(){
        destroyChipArray(playerChipArray);
        destroyChipArray(potChipArray);
        setPotValue(0);
        maxChipValue = 0;
    }

    public void destroyChipArray(Dictionary<int, Chip> listChip){
        foreach(KeyValuePair<int,Chip> chip in listChip){
            if(chip.Value != null){
                Destroy(chip.Value.gameObject);
            }
        }
        listChip.Clear();
    }
    public void destroyChipArray(List<Chip> listChip){
        for(int i = 0; i < listChip.Count; i ++){
            if(listChip[i] != null){
                Destroy(listChip[i].gameObject);
            }
        }
        listChip.Clear();
    }
    public void setPotValue(int value = 0){
        // Zero or negative values hide the pot instead of showing an amount.
        if(value <= 0){
            pot.SetActive(false);
            return;
        }
        pot.SetActive(true);
        potMoneyText.text = FormatUtil.formatMoneyNoUnit(value);
    }

    /// <summary>
    /// With currentMinMoney 100, a value of 300 is not below 200 but is below 500, so it returns 1;
    /// values of 5000 or more return 4.
    /// </summary>
    public int getTypeFromValue(int value){
        int type = valueMultiplyArray.Length;
        for(int i = 0; i < valueMultiplyArray.Length; i ++){
            int multiply = valueMultiplyArray[i];
            if(value < (currentMinMoney * multiply)){
                return i;
            }
        }
        return type;
    }

    public void pushChip(int positionIndex, int value = 0){
        if(value == 0){
            return;
        }
        // A seat that already has a chip gets the amount added to it rather than a second chip.
        if (getChipFromIndex(positionIndex) != null)
        {
            updateChip(positionIndex, value);
            return;
        }
        Vector3 playerPosition = casino.players[positionIndex].transform.position;
        // Requires casino to be a HasBuyInCasino, which supplies the per-seat chip positions.
        Vector3 chipPlayerPosition = ((HasBuyInCasino)casino).chipPlayerPosition[positionIndex];

        GameObject newCoin = Instantiate(chipPrefab);
        Chip chip = newCoin.GetComponent<Chip>();
        newCoin.transform.SetParent(this.transform);
        newCoin.transform.localScale = Vector3.one;
        chip.transform.position = playerPosition;
        // The chip is registered before updateChip, because updateChip looks it up by index and
        // returns early if it is missing.
        playerChipArray[positionIndex] = chip;
        updateChip(positionIndex, value);
        moveChipTo(chip, chipPlayerPosition, 0.2f);
    }

	public void updateChip(int positionIndex, int value)
    {
        Chip chip = getChipFromIndex(positionIndex);
        if (chip == null)
        {
            return;
        }
        int oldValue = chip.value;
        int totalValue = oldValue + value;
        int type = getTypeFromValue(totalValue);
        chip.reOpen(totalValue, type);
        // reOpen may defer setting the value until its animation ends, so the total is stored now
        // and a quick second updateChip sums correctly.
        chip.value = totalValue;
        maxChipValue = Mathf.Max(maxChipValue, totalValue);
    }

    public void collectChip(){
        collectChip(Vector3.zero);
    }
    public void collectChip(Vector3 position){
        maxChipValue = 0;
        foreach (KeyValuePair<int, Chip> chip in playerChipArray)
        {
            Chip chipObject = chip.Value;
            potChipArray.Add(chipObject);
            chipObject.close();
            Vector3 movePos;
            // Vector3.zero selects a random spot within 15% of the background width and 30% of its
            // height around chipPosition.
            if(position != Vector3.zero){
                movePos = position;
            }else{
                Rect rect = background.GetComponent<RectTransform>().rect;
                movePos = new Vector3(
                    chipPosition.position.x + UnityEngine.Random.Range(-rect.width * 0.15f, rect.width * 0.15f),
                    chipPosition.position.y + UnityEngine.Random.Range(-rect.height * 0.3f, rect.height * 0.3f)
                );
            }
            float tweenTime = moveChipTo(chipObject, movePos);
            chipObject.transform.DOScale(new Vector3(0.9f, 0.9f), tweenTime);
        }
        // The seat chips now belong only to potChipArray.
        playerChipArray.Clear();
    }

    public void sendChipToWinners(int[] winnerArray, TweenCallback callback = null){
        setPotValue(0);
        int length = potChipArray.Count;
        int winnerTotalTurn;
        // With no winners, length becomes 0 so no chip moves, and a divisor of 1 avoids dividing
        // by zero.
        if(winnerArray == null || winnerArray.Length == 0){
            winnerTotalTurn = 1;
            length = 0;
        }else{
            winnerTotalTurn = winnerArray.Length;
        }
        // With 7 chips and 3 winners, turnEach is 2, remainTurn is 6 and remain is 1. Each winner
        // gets 2 chips and the last chip goes to the first winner.
        int turnEach = length / winnerTotalTurn;
        int remainTurn = turnEach * winnerTotalTurn;
        int remain = length - remainTurn;

        // Highest type first, so earlier winners receive the higher-type chips.
        potChipArray.Sort((a, b) => b.coinType - a.coinType);
        // If no winner gets a full share, the callback runs immediately. Otherwise it is attached
        // to the first chip sent and runs when that chip arrives.
        if(turnEach == 0 && callback != null){
            callback();
        }

        for (int i = 0; i < winnerTotalTurn; i++)
        {
            for(int j = 0; j < turnEach; j ++){
                TweenCallback cb = null;
                if(i == 0 && j == 0){
                    cb = callback;
                }
                sendChipToPlayer(potChipArray[i * turnEach + j], winnerArray[i], cb);
            }

        }
        for(int i = 0; i < remain; i ++){
            TweenCallback cb = null;
            sendChipToPlayer(potChipArray[remainTurn + i], winnerArray[0], cb);
        }
    }

    public void sendChipToPlayer(Chip chipObj, int positionIndex, TweenCallback callback = null){
        // The chip is destroyed when it reaches the player after 0.5 seconds, then the optional
        // callback runs.
        moveChipTo(chipObj,casino.players[positionIndex].transform.position,0.5f , () => {
            Destroy(chipObj.gameObject);
            if(callback != null){
                callback();
            }
        });
    }

    public float moveChipTo(Chip chipObj, Vector3 destination, float tweenTime = 0, TweenCallback callback = null){
        if(tweenTime == 0){
            // Duration is distance / 1000 * 2 seconds, so 500 units takes 1 second.
            tweenTime = Vector3.Distance(chipObj.transform.position, destination) / 1000 * 2;
        }
        if(chipObj.moveTween != null && chipObj.moveTween.IsPlaying()){
            // Kill(true) completes the running move, so the chip snaps to the old destination
            // before the new move starts.
            chipObj.moveTween.Kill(true);
        }
        chipObj.moveTween = chipObj.transform.DOMove(destination, tweenTime);
        if(callback != null){
            chipObj.moveTween.OnComplete(callback);
        }
        return tweenTime;
    }

    public int getCurrentBetMoney(int positionIndex){
        // The amount this seat still needs to match the highest seat total: a max of 400 and a
        // seat at 150 gives 250.
        return maxChipValue - getChipValueFromIndex(positionIndex);
    }

    public Chip getChipFromIndex(int positionIndex){
        // A seat without a chip yields null, which getChipValueFromIndex treats as 0.
        if(!playerChipArray.ContainsKey(positionIndex)){
            return null;
        }else{
            return playerChipArray[positionIndex];
        }
    }
    public int getChipValueFromIndex(int positionIndex)
    {
        Chip chip = getChipFromIndex(positionIndex);
        if (chip == null)
        {
            return 0;
        }else{
            return chip.value;
        }
    }
}
