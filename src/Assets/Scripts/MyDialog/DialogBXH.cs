/*
 * A leaderboard dialog with three modes: Tai Xiu, Mini Poker and Trung Phuc Sinh. Each show method
 * opens the dialog and turns on only its own title. It then rebuilds the rows from the given
 * player list. All modes share one content container, so every rebuild first destroys the rows of
 * all three kinds, whichever mode was shown before.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogBXH : MyDialogs {
    public GameObject titleTaiXiu;
    public GameObject titleMiniPoker;
    public GameObject titleTrungPhucSinh;
    public GameObject prefabRankItem;
    public GameObject prefabRankMiniPokerItem;
    public GameObject prefabRankTrungPhucSinh;
    public GameObject content;

    /// <summary>
    /// Each list tracks the rows of one mode, so destroyAll can remove them even after a switch to
    /// another mode.
    /// </summary>
    private List<RankItem> listItems = new List<RankItem>();
    private List<RankMiniPokerItem> listItemsMiniPoker = new List<RankMiniPokerItem>();
    private List<RankTPSItem> listItemsTPS = new List<RankTPSItem>();
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Shows the dialog and the Tai Xiu title, then rebuilds the rows from infos.
    /// </summary>
    public void OnShowTaiXiu(List<TopPlayerTXInfo> infos)
    {
        base.OnShow();
        titleTaiXiu.gameObject.SetActive(true);
        titleMiniPoker.gameObject.SetActive(false);
        titleTrungPhucSinh.gameObject.SetActive(false);
        initInfoTX(infos);
    }

    public void initInfoTX(List<TopPlayerTXInfo> infos)
    {
        destroyAll();
        for (int i = 0; i < infos.Count; i++)
        {
            // Each row receives its zero-based position i along with the player info, so the first
            // entry gets 0.
            GameObject item = Instantiate(prefabRankItem);
            item.transform.SetParent(content.transform, false);
            RankItem rankItem = item.GetComponent<RankItem>();		
            rankItem.setInfo(i, infos[i]);
            this.listItems.Add(rankItem);
        }
    }

    public void initInfoMiniPoker(List<TopPlayerMiniPokerInfo> infos)
    {
        destroyAll();
        for (int i = 0; i < infos.Count; i++)
        {
            // Mini Poker rows use their own prefab and component type, but the same content
            // container.
            GameObject item = Instantiate(prefabRankMiniPokerItem);
            item.transform.SetParent(content.transform, false);
            RankMiniPokerItem rankItem = item.GetComponent<RankMiniPokerItem>();
            rankItem.setInfo(i, infos[i]);
            this.listItemsMiniPoker.Add(rankItem);
        }
    }

    /// <summary>
    /// Shows the dialog and the Mini Poker title, then rebuilds the rows from infos.
    /// </summary>
    public void onShowMiniPoker(List<TopPlayerMiniPokerInfo> infos)
    {
        base.OnShow();
        titleTaiXiu.gameObject.SetActive(false);
        titleMiniPoker.gameObject.SetActive(true);
        titleTrungPhucSinh.gameObject.SetActive(false);
        initInfoMiniPoker(infos);
    }

    /// <summary>
    /// Shows the dialog and the Trung Phuc Sinh title, then rebuilds the rows from infos.
    /// </summary>
    public void onShowTPS(List<TopPlayerSlotInfo> infos)
    {
        base.OnShow();
        titleTaiXiu.gameObject.SetActive(false);
        titleMiniPoker.gameObject.SetActive(false);
        titleTrungPhucSinh.gameObject.SetActive(true);
        initInfoTPS(infos);
    }

    /// <summary>
    /// Builds the Trung Phuc Sinh rows from infos, one prefab instance per player, in list order.
    /// </summary>
    void initInfoTPS(List<TopPlayerSlotInfo> infos)
    {
        destroyAll();
        for (int i = 0; i < infos.Count; i++)
        {
            GameObject item = Instantiate(prefabRankTrungPhucSinh);
            item.transform.SetParent(content.transform, false);
            RankTPSItem rankItem = item.GetComponent<RankTPSItem>();
            rankItem.setInfo(i, infos[i]);
            this.listItemsTPS.Add(rankItem);
        }
    }

    /// <summary>
    /// Clears all three row lists whichever mode is active, so rows from an earlier mode never stay
    /// under a new title.
    /// </summary>
    private void destroyAll()
    {
        for (int i = 0; i < listItems.Count; i++)
        {
            Destroy(listItems[i].gameObject);
        }
        listItems.Clear();

        for (int i = 0; i < listItemsMiniPoker.Count; i++)
        {
            Destroy(listItemsMiniPoker[i].gameObject);
        }
        listItemsMiniPoker.Clear();

        for (int i = 0; i < listItemsTPS.Count; i++)
        {
            Destroy(listItemsTPS[i].gameObject);
        }
        listItemsTPS.Clear();

    }
}
