/*
 * Toggle for one bet line: it shows a number counted from 1, starts selected, and each click swaps
 * between the focused and plain bet sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChonDongItem : MonoBehaviour
{
    public Text textLine;
    public Image image;
    public bool isChoose;

    public void init(int index)
    {
        textLine.text = (index + 1) + "";
        setChoose(true);
    }

    public void onClick()
    {
        setChoose(!isChoose);
    }

    public void setChoose(bool choose)
    {
        isChoose = choose;
        image.overrideSprite = Resources.Load<Sprite>(choose ? SpritePath.BUTTON_BET_FOCUS_PS : SpritePath.BUTTON_BET_PS);
    }
}
