/*
 * Hands each CellEggs its column of a spin result and holds isSpin true for three seconds.
 */
using System.Collections;
using UnityEngine;

public class ThreeCells : MonoBehaviour
{
    public bool isSpin;

    public CellEggs[] cellEggs;

    private void Start()
    {
    }

    private void Update()
    {
    }

    private IEnumerator _endSpin()
    {
        this.isSpin = true;
        yield return new WaitForSeconds(3f);
        this.isSpin = false;
    }

    public void startSpin(sbyte[][] result)
    {
        StartCoroutine(this._endSpin());
        for (int i = 0; i < this.cellEggs.Length; i++)
        {
            // Rows go in reverse, so cell i gets result[2][i], result[1][i], result[0][i]; result
            // needs three rows at least as long as cellEggs.
            this.cellEggs[i].startSpin(i, new int[] { result[2][i], result[1][i], result[0][i] });
        }
    }
}
