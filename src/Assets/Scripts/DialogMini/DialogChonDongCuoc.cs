/*
 * A dialog for choosing any subset of 20 lines. Its buttons select the even indices, the odd
 * indices, all of them or none. When the dialog hides, it passes the chosen indices to the Trung
 * Phuc Sinh dialog.
 */
using UnityEngine;

public class DialogChonDongCuoc : MyDialogs
{
    public GameObject prefab_chonDongItem;
    public GameObject chonDongParent;
    private ChonDongItem[] listItem;
    // Use this for initialization
    void Start()
    {
        // Creates exactly 20 items, one for each index from 0 to 19; the other methods assume this
        // count.
        listItem = new ChonDongItem[20];
        for (int i = 0; i < 20; i++)
        {
            GameObject item = Instantiate(prefab_chonDongItem);
            item.transform.SetParent(chonDongParent.transform, false);
            listItem[i] = item.GetComponent<ChonDongItem>();
            listItem[i].init(i);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void clickLe()
    {
        for (int i = 0; i < 20; i++)
        {
            // Selects indices 0, 2, 4 through 18, and clears the odd ones.
            if (i % 2 == 0)
            {
                listItem[i].setChoose(true);
            }
            else
            {
                listItem[i].setChoose(false);
            }
        }
    }

    public void clickChan()
    {
        for (int i = 0; i < 20; i++)
        {
            // Selects indices 1, 3, 5 through 19, and clears the even ones.
            if (i % 2 != 0)
            {
                listItem[i].setChoose(true);
            }
            else
            {
                listItem[i].setChoose(false);
            }
        }
    }

    public void clickAll()
    {
        for (int i = 0; i < 20; i++)
        {
            listItem[i].setChoose(true);
        }
    }

    public void clickHuy()
    {
        for (int i = 0; i < 20; i++)
        {
            listItem[i].setChoose(false);
        }
    }

    public override void OnHide()
    {
        // The first pass counts the selections to size the array. The second pass fills it with
        // indices in ascending order; selecting 1, 4 and 7 gives [1, 4, 7].
        int dem = 0;
        for (int i = 0; i < 20; i++)
        {
            if (listItem[i].isChoose)
            {
                dem++;
            }
        }
        sbyte[] chosenLines = new sbyte[dem];
        dem = 0;
        for (int i = 0; i < 20; i++)
        {
            if (listItem[i].isChoose)
            {
                chosenLines[dem] = (sbyte)i;
                dem++;
            }
        }
        // The selection is handed over before the base hide runs, and an empty selection gives an
        // array of length zero.
        GameController.Instance().dialogManager.getTrungPhucSinh().setLineChoose(chosenLines);
        base.OnHide();
    }
}
