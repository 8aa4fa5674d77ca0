/*
 * Runs a spin wheel. startSpin sends one request and locks further spins. spine plays the server's
 * result by rotating the wheel for five seconds, then shows the win or a toast and unlocks. A
 * repeating timer flashes the light image between two sprites.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuaySo : MyDialogs
{
    public Image imageLight;
    public Image imageBackground;
    public Text textLuotQuay;
    public bool isSpin;
    Sprite sp1;
    Sprite sp2;
    public Text textMoneyWin;
    // Use this for initialization
    void Start()
    {
        sp1 = Resources.Load<Sprite>(SpritePath.LIGHT1);
        sp2 = Resources.Load<Sprite>(SpritePath.LIGHT2);
        InvokeRepeating("lightEff", 0, 0.2f);
    }

    // Update is called once per frame
    void Update()
    {
        textLuotQuay.text = InfoGame.mainInfo.soLuotQuay + "";
    }
    int lightCounter = 0;
    void lightEff()
    {
        lightCounter++;
        // The counter goes 1, 2, 1, 2, so the two sprites alternate on each 0.2 s tick.
        if (lightCounter == 2)
        {
            lightCounter = 0;
            imageLight.sprite = sp1;
        }
        else
        {
            imageLight.sprite = sp2;
        }
    }

    public void startSpin()
    {
        if (!isSpin)
        {
            SendData.startQuaySo();
            // Locks before the server answers; _spine clears the flag only at its end.
            isSpin = true;
        }
        else
        {
            GameController.Instance().dialogManager.getToast().OnShow("Xin chờ quay xong!");
        }
    }
    
    public void spine(sbyte result, sbyte type, int value, string name)
    {
        StartCoroutine(_spine(result, type, value, name));
    }
    public IEnumerator _spine(sbyte result, sbyte type, int value, string name)
    {
        InfoGame.mainInfo.soLuotQuay--;
        // Reduces the current angle to less than one turn so the next rotation starts from a small
        // value.
        imageBackground.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, (imageBackground.transform.localRotation.eulerAngles.z) % 360));
        // The target angle moves in 30-degree steps with result: result 11 gives 1785 and result 5
        // gives 1605.
        imageBackground.transform.DOLocalRotate(new Vector3(0, 0, 1785 - (11 - result) * 30), 5, RotateMode.FastBeyond360);
        yield return new WaitForSeconds(5);
        // Type 2 shows the amount, type 0 shows a toast, and any other type shows nothing before
        // unlocking.
        if (type == 2)
        {
            textMoneyWin.gameObject.SetActive(true);
            textMoneyWin.text = "+" + FormatUtil.formatMoneyDetail(value);
            textMoneyWin.transform.localPosition = new Vector3(0, -30, 0);
            textMoneyWin.transform.DOLocalMoveY(50, 0.3F);
            yield return new WaitForSeconds(1.5F);
            textMoneyWin.gameObject.SetActive(false);
        }
        else if (type == 0)
        {
            GameController.Instance().dialogManager.getToast().OnShow("Chúc bạn may mắn lần sau!");
        }
        isSpin = false;
    }
}
