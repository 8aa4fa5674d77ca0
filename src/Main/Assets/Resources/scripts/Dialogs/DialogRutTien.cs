/*
 * Withdrawal dialog whose slider picks an amount in steps of its minimum value. The rounded amount
 * goes to a callback supplied when the dialog is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogRutTien : MyDialogs
{
    public Slider moneySlider;

    public Text textMin;
    public Text textMax;
    public Text buttonRutTien;

    public delegate void CallbackRutTien(int money);
    public CallbackRutTien callbackRutTien;

    // Use this for initialization
    public void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {

    }

    public void OnShow(int minValue, int maxValue, CallbackRutTien callback)
    {
        OnShow();
        // The upper bound is capped by the player's balance, so maxValue 1000 with money 600 gives
        // 600; the slider then starts at that cap.
        maxValue = Mathf.Min(maxValue, InfoGame.mainInfo.money);

        moneySlider.minValue = minValue;
        moneySlider.maxValue = maxValue;
        
        textMin.text = FormatUtil.formatMoney(minValue);
        textMax.text = FormatUtil.formatMoney(maxValue);
        moneySlider.value = maxValue;

        callbackRutTien = callback;
    }

    public void OnSliderValueChange()
    {
        buttonRutTien.text = "Rút " + FormatUtil.formatMoney(GetRoundValue(moneySlider.value));
    }

    public void OnToggleChange(bool value)
    {
        InfoGame.isAutoWithdraw = value;
    }

    public void OnClickRutTien()
    {
        // The dialog hides whether or not a callback was given.
        if(callbackRutTien != null)
        {
            callbackRutTien(GetRoundValue(moneySlider.value));
        }
        OnHide();
    }

    public int GetRoundValue(float value)
    {
        // Rounds down to a multiple of the slider minimum: with minValue 50 and value 237, 237/50
        // floors to 4, giving 200.
        return Mathf.FloorToInt(Mathf.FloorToInt(value / moneySlider.minValue) * moneySlider.minValue);
    }
}
