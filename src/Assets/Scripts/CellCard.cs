using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CellCard : MonoBehaviour
{
    public Image image;

    public void startSpin(int index, sbyte result)
    {
        StartCoroutine(_spin(10 + 2 * index, result));
    }

    // random faces each 0.1 s, then the result (the last cell stops before MiniPokerCards' 2 s)
    private IEnumerator _spin(int steps, sbyte result)
    {
        for (int step = 0; step < steps; step++)
        {
            setFace((int)UnityEngine.Random.Range(0f, 52f));
            yield return new WaitForSeconds(0.1f);
        }
        setFace(result);
    }

    // a poker card id (3 to A in each suit) on CommonCard's sheet of A to K
    private void setFace(int cardId)
    {
        image.sprite = Resources.Load<Sprite>(SpritePath.CARD_ALL + "_" + (cardId / 13 * 13 + (cardId % 13 + 2) % 13));
    }
}
