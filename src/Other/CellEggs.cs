using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CellEggs : MonoBehaviour
{
    public Image[] images;

    public void startSpin(int index, int[] column)
    {
        StartCoroutine(_spin(15 + 3 * index, column));
    }

    // the column rolls through its own eggs, one step each 0.1 s, and stops on the result
    private IEnumerator _spin(int steps, int[] column)
    {
        for (int step = steps; step >= 0; step--)
        {
            for (int i = 0; i < images.Length; i++)
            {
                images[i].sprite = Resources.Load<Sprite>(SpritePath.TRUNGPHUCSINH + column[(i + step) % column.Length]);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
}
