/*
 * Shows the last game's result, one reusable row per player from InfoGame.KetquaVanDau. Rows are
 * pooled: extra rows are hidden and new ones are created only when needed.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DialogKetQua : MyDialogs
{

    public GameObject prefabKetQuaItem;
    public GameObject content;
    public Text textKetQua;
    private List<GameObject> ketQuaItemList = new List<GameObject>();

    void Start()
    {

    }

    void Update()
    {

    }

    public override void OnShow()
    {
        // A gameID of -1 means there is no result; only a toast appears and the dialog stays
        // closed.
        if (InfoGame.KetquaVanDau.gameID == -1)
        {
            GameController.Instance().dialogManager.getToast().OnShow("Không có kết quả ván đầu gần nhất!");
            return;
        }
        base.OnShow();
        textKetQua.text = "KẾT QUẢ " + GameIDMap.Get(InfoGame.KetquaVanDau.gameID).name_short.ToUpper();
        // Hides every pooled row; the loop then reactivates only as many as there are players.
        ketQuaItemList.ForEach(ketQuaItem => { ketQuaItem.SetActive(false); });
        for (int i = 0; i < InfoGame.KetquaVanDau.playerInfo.Count; i++)
        {
            PlayerInfoOver info = InfoGame.KetquaVanDau.playerInfo[i];
            GameObject ketQuaItem;
            // For example, 5 pooled rows and 3 players reuse rows 0 to 2 and leave 3 and 4 hidden.
            if (i >= ketQuaItemList.Count)
            {
                ketQuaItem = GameObject.Instantiate(prefabKetQuaItem);
                ketQuaItemList.Add(ketQuaItem);
                ketQuaItem.transform.SetParent(content.transform, false);
                ketQuaItem.transform.localScale = Vector3.one;
            }
            else
            {
                ketQuaItem = ketQuaItemList[i];
                ketQuaItem.SetActive(true);
            }
            ketQuaItem.GetComponent<KetQuaItem>().setInfo(info, InfoGame.KetquaVanDau.gameID);
        }
    }
}
