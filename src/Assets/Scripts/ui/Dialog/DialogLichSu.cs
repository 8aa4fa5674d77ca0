/*
 * History dialog for three mini games. Each add method appends to an in-memory list capped at 20
 * entries. Each OnShow variant shows its title, destroys all existing rows through removeAll, then
 * builds one row per stored entry, oldest first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DialogLichSu : MyDialogs
{

    public GameObject titleTaiXiu;
    public GameObject titleMiniPoker;
    public GameObject titleTPS;
    public GameObject prefabHistoryItem;
    public GameObject prefabHistoryMiniPokerItem;
    public GameObject prefabHistoryTPSItem;
    public GameObject content;
    List<HistoryItem> listItems = new List<HistoryItem>();
    List<HistoryMiniPokerItem> listMiniPokerItems = new List<HistoryMiniPokerItem>();
    List<HistoryTPSItem> listTPSItems = new List<HistoryTPSItem>();

    /// <summary>
    /// Stored entries, kept even while the dialog is closed; the item lists above hold only the
    /// rows currently shown.
    /// </summary>
    List<HistoryTXInfo> infoTX = new List<HistoryTXInfo>();
    List<HistoryMiniPokerInfo> infoMiniPoker = new List<HistoryMiniPokerInfo>();
    List<HistorySlot> infoTPS = new List<HistorySlot>();

    void Start()
    {

    }

    void Update()
    {

    }

    public void addItemTX(HistoryTXInfo info)
    {
        infoTX.Add(info);
        // Drops the oldest entry, so the 21st add removes the first and the count stays at 20.
        if (infoTX.Count > 20)
        {
            infoTX.RemoveAt(0);
        }
    }

    public void addItemMiniPoker(HistoryMiniPokerInfo info)
    {
        infoMiniPoker.Add(info);
        if (infoMiniPoker.Count > 20)
        {
            infoMiniPoker.RemoveAt(0);
        }
    }

    public void addItemTPS(HistorySlot info)
    {
        infoTPS.Add(info);
        if (infoTPS.Count > 20)
        {
            infoTPS.RemoveAt(0);
        }
    }

    public void OnShowTX()
    {
        base.OnShow();
        titleTPS.gameObject.SetActive(false);
        titleTaiXiu.gameObject.SetActive(true);
        titleMiniPoker.gameObject.SetActive(false);
        // Clears rows of all three kinds, since the last show may have used another game.
        removeAll();
        for (int i = 0; i < infoTX.Count; i++)
        {
            GameObject g = GameObject.Instantiate(prefabHistoryItem);
            g.transform.SetParent(content.transform, false);
            HistoryItem item = g.GetComponent<HistoryItem>();
            item.setInfo(i, infoTX[i]);
            listItems.Add(item);
        }
    }

    public void OnShowMiniPoker()
    {
        base.OnShow();
        titleTPS.gameObject.SetActive(false);
        titleTaiXiu.gameObject.SetActive(false);
        titleMiniPoker.gameObject.SetActive(true);
        removeAll();
        for (int i = 0; i < infoMiniPoker.Count; i++)
        {
            GameObject g = GameObject.Instantiate(prefabHistoryMiniPokerItem);
            g.transform.SetParent(content.transform, false);
            HistoryMiniPokerItem item = g.GetComponent<HistoryMiniPokerItem>();
            item.setInfo(i, infoMiniPoker[i]);
            listMiniPokerItems.Add(item);
        }
    }

    public void OnShowTPS()
    {
        base.OnShow();
        titleTaiXiu.gameObject.SetActive(false);
        titleMiniPoker.gameObject.SetActive(false);
        titleTPS.gameObject.SetActive(true);
        removeAll();
        for (int i = 0; i < infoTPS.Count; i++)
        {
            GameObject g = GameObject.Instantiate(prefabHistoryTPSItem);
            g.transform.SetParent(content.transform, false);
            HistoryTPSItem item = g.GetComponent<HistoryTPSItem>();
            item.setInfo(i, infoTPS[i]);
            listTPSItems.Add(item);
        }
    }

    /// <summary>
    /// Destroys every row of all three types and empties their lists.
    /// </summary>
    private void removeAll()
    {
        for (int i = 0; i < listItems.Count; i++)
        {
            GameObject.Destroy(listItems[i].gameObject);
        }
        listItems.Clear();
        for (int i = 0; i < listMiniPokerItems.Count; i++)
        {
            GameObject.Destroy(listMiniPokerItems[i].gameObject);
        }
        listMiniPokerItems.Clear();
        for (int i = 0; i < listTPSItems.Count; i++)
        {
            GameObject.Destroy(listTPSItems[i].gameObject);
        }
        listTPSItems.Clear();
    }
}
