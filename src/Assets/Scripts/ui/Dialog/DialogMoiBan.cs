/*
 * Invite dialog that shows one pooled row per InviteProfile. Rows are reused, created only when
 * the list grows, and hidden when not needed.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DialogMoiBan : MyDialogs
{

    public GameObject prefabMoiChoiItem;
    public GameObject content;
    List<GameObject> listMoiChoi = new List<GameObject>();

    void Start()
    {

    }

    void Update()
    {

    }

    public void OnShow(List<InviteProfile> listinfo)
    {
        base.OnShow();
        // Hides all rows first; the loop reactivates one per profile.
        listMoiChoi.ForEach(item => { item.SetActive(false); });
        for (int i = 0; i < listinfo.Count; i++)
        {
            GameObject g;
            if (i >= listMoiChoi.Count)
            {
                g = GameObject.Instantiate(prefabMoiChoiItem);
                g.transform.SetParent(content.transform);
                g.transform.localScale = Vector3.one;
                listMoiChoi.Add(g);
            }
            else
            {
                g = listMoiChoi[i];
                g.SetActive(true);
            }
            g.GetComponent<MoiBanItem>().setInfo(listinfo[i]);
        }
    }

    /// <summary>
    /// Hides the clicked row. It stays in the pool and is reused on the next show.
    /// </summary>
    public void onClickMoiChoi(GameObject child)
    {
        child.SetActive(false);
    }
}
