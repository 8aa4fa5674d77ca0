/*
 * Shows the player's quest list sorted so higher status values come first, and keeps
 * InfoGame.numQuest equal to the number of quests with status 1. initQuest rebuilds all rows from
 * a list that it also keeps unsorted. updateQuest copies a server update onto the matching kept
 * quest and then rebuilds. When a quest reaches status 1, a delayed confirm reopens the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogQuest : MyDialogs
{

    public GameObject prefabQuestItem;
    public GameObject content;
    List<QuestItem> listQuestItem = new List<QuestItem>();
    List<MyQuest> listQuestInfo = new List<MyQuest>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Bubble sort on a copy, so the caller's list order is untouched, descending by status.
    /// Swapping only on strict less-than keeps equal statuses in their original order; for example,
    /// statuses 0, 2, 1 become 2, 1, 0.
    /// </summary>
    private List<MyQuest> sortListQuest(List<MyQuest> listQuest)
    {
        List<MyQuest> list = new List<MyQuest>();
        list.AddRange(listQuest);
        for (int i = 0; i < list.Count - 1; i++)
        {
            for (int j = 0; j < list.Count - 1 - i; j++)
            {
                if (list[j].status < list[j + 1].status)
                {
                    MyQuest temp = list[j];
                    list.RemoveAt(j);
                    list.Insert(j + 1, temp);
                }
            }
        }
        return list;
    }
    public void initQuest(List<MyQuest> _listQuest)
    {
        for (int i = 0; i < listQuestItem.Count; i++)
        {
            Destroy(listQuestItem[i].gameObject);
        }
        listQuestItem.Clear();
        // The unsorted list is kept for updateQuest to search by id.
        listQuestInfo = _listQuest;
        List<MyQuest> newList = sortListQuest(_listQuest);
        // The counter is reset and recounted on every rebuild.
        InfoGame.numQuest = 0;
        for (int i = 0; i < newList.Count; i++)
        {
            if (newList[i].status == 1)
                InfoGame.numQuest++;
            GameObject newGO = Instantiate(prefabQuestItem);
            newGO.transform.SetParent(content.transform, false);
            QuestItem questItem = newGO.GetComponent<QuestItem>();
            questItem.setInfo(newList[i]);
            listQuestItem.Add(questItem);
        }
    }

    /// <summary>
    /// Waits one second before the completion notice; confirming it calls OnShow to reopen this
    /// dialog.
    /// </summary>
    IEnumerator _completeQuest(string _name)
    {
        yield return new WaitForSeconds(1);
        GameController.Instance().dialogManager.getDialogConfirm().OnShow("Đã hoàn thành nhiệm vụ " + _name + ". Hãy đến nhận thưởng!", delegate
        {
            OnShow();
        });
    }

    public void updateQuest(MyQuest quest)
    {
        for (int i = 0; i < listQuestInfo.Count; i++)
        {
            MyQuest temp = listQuestInfo[i];
            if (temp.id == quest.id)
            {
                temp.money = quest.money;
                temp.process = quest.process;
                temp.status = quest.status;
                temp.require = quest.require;
                temp.name = quest.name;
                temp.des = quest.des;
                temp.type = quest.type;
                if (quest.status == 1)
                {
                    // Started on GameController so the wait keeps running even if this dialog's
                    // object is deactivated meanwhile.
                    GameController.Instance().StartCoroutine(_completeQuest(temp.name));
                }
                break;
            }
        }
        // Rows are rebuilt even when no id matched.
        initQuest(listQuestInfo);
    }
}
