/*
 * Runs the room lobby. GameController.SetListTable passes server table lists here, and from each
 * list this controller builds the bet-level dropdown. It then filters the tables by the selected
 * bet and collapses runs of identical empty tables. The remaining tables are shown as prefab
 * instances in the scroll content. Changing the dropdown stores the bet and asks the server for a
 * fresh list, which comes back through the same path.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoomController : StageController
{
    public GameObject prefabTable;
    public GameObject content;
    public Dropdown dropDown;
    private List<Table> listTable = new List<Table>();

    /// <summary>
    /// Index 0 always holds -1, meaning all bets, so each index lines up with the matching dropdown
    /// option.
    /// </summary>
    private List<int> mucCuocs = new List<int>();

    /// <summary>
    /// -1 means no filter. This is the starting value and also the value chosen by the first
    /// dropdown option.
    /// </summary>
    private int mucCuoc = -1;

    void Awake()
    {
        GameController.Instance().screenManager.room = this;
    }

    void Update()
    {
    }

    public void playNow()
    {
        gameController.dialogManager.getDialogWaiting().OnShow();
        SendData.onAutoJoinTable();
    }

    public override void initStage()
    {
        base.initStage();
    }

    public void initScrollTable(List<TableItem> mListTable)
    {
        // Destroys the previous rows before rebuilding, so rows never pile up across updates.
        for (int i = 0; i < listTable.Count; i++)
        {
            Destroy(listTable[i].gameObject);
        }
        listTable.Clear();
        for (int i = 0; i < mListTable.Count; i++)
        {
            // When the hide-full option is on, tables whose user count equals their maximum are
            // skipped.
            if (InfoGame.isAnBanFull && mListTable[i].nUser == mListTable[i].maxUser)
            {
                continue;
            }
            GameObject item = Instantiate(prefabTable);
            item.transform.SetParent(content.transform, false);

            Table table = item.GetComponent<Table>();
            table.setInfo(mListTable[i]);
            this.listTable.Add(table);
        }
    }

    public void SetListTable(List<TableItem> _listTable)
    {
        //set lên tuer mực cược
        mucCuocs.Clear();
        mucCuocs.Add(-1);
        for (int i = 0; i < _listTable.Count; i++)
        {
            // Keeps the first occurrence of each distinct bet value, in the order the server
            // listed them.
            if (!mucCuocs.Contains(_listTable[i].money))
            {
                mucCuocs.Add(_listTable[i].money);
            }
        }
        setListMucCuoc(mucCuocs);

        initScrollTable(CompactListTable(_listTable, gameController.gameID, mucCuoc));
    }

    private List<TableItem> CompactListTable(List<TableItem> _listTable, int gameID, int betValue)
    {
        List<TableItem> result = new List<TableItem>();
        Dictionary<string, bool> logTable = new Dictionary<string, bool>();
        //gộp bàn trống lại
        int mEmptyCount = 2;
        string lastStrEmpty = string.Empty;
        int countEmpty = 0;
        for (int j = 0; j < _listTable.Count; j++)
        {
            TableItem item = _listTable[j];
            // A bet value of 0 or -1 keeps every table; any other value keeps only tables with
            // that bet.
            if (betValue != 0 && item.money != betValue && betValue != -1)
            {
                continue;
            }
            if (item.nUser == 0) //ban trống
            {
                //nếu là ptlửa thì thêm thông tin vòng cược
                string ext = string.Empty;
                // Game 9 also includes the maximum money in the key, so empty tables that differ
                // only in that value stay separate.
                if (gameID == 9)
                {
                    ext += "-" + item.maxMoney;
                }
                string strE = item.money + "-" + item.maxUser + ext;
                // Each empty table with the same key as the previous empty table counts toward a
                // limit of two. Occupied tables do not reset the key. For example, with the keys E
                // E full E, the last E is dropped because countEmpty reaches 2.
                if (lastStrEmpty == strE)
                {
                    countEmpty++;
                    if (countEmpty >= mEmptyCount)
                    {//đã đên số lượng mà người chơi muốn gộp
                        continue;
                    }
                }
                else
                {
                    countEmpty = 0;
                }
                lastStrEmpty = strE;
                logTable[strE] = true;
            }

            result.Add(item);
        }
        return result;
    }

    private void setListMucCuoc(List<int> mucCuocs)
    {
        List<Dropdown.OptionData> dropDowns = new List<Dropdown.OptionData>();
        dropDowns.Add(new Dropdown.OptionData("Tất cả mức cược"));
        for (int i = 1; i < mucCuocs.Count; i++)
        {
            dropDowns.Add(new Dropdown.OptionData(FormatUtil.formatMoney(mucCuocs[i])));
        }
        dropDown.ClearOptions();
        dropDown.AddOptions(dropDowns);
        // Sets the selection without firing onMucCuocChange, which avoids sending another room
        // request while the list is being rebuilt.
        dropDown.SetValueWithoutNotify(mucCuocs.IndexOf(mucCuoc));
    }

    public void onMucCuocChange()
    {
        // Reads the bet through the dropdown index; this relies on the options having been built
        // from the same mucCuocs list.
        mucCuoc = mucCuocs[dropDown.value];
        gameController.dialogManager.getDialogWaiting().OnShow();
        SendData.onUpdateRoom();
    }

    public void onScrollChange(Vector2 value)
    {

    }
}
