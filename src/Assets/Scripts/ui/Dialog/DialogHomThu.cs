/*
 * Mailbox dialog that rebuilds message items on every show. Type 1 messages go under the reward
 * tab and all others under the messages tab, and each tab title shows its unread count.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DialogHomThu : MyDialogs
{

    public GameObject prefabMessItem;
    public GameObject contentNhanThuong;
    public GameObject contentTinNhan;
    List<MessItem> listMess = new List<MessItem>();
    public Text textNumNT;
    public Text textNumTN;

    void Start()
    {

    }

    void Update()
    {

    }

    public void OnShow(List<MessInfo> _listMess)
    {
        base.OnShow();
        // Items from the previous show are destroyed before the new list is built.
        for (int i = 0; i < listMess.Count; i++)
        {
            GameObject.Destroy(listMess[i].gameObject);
        }
        listMess.Clear();
        int numNT = 0;
        int numTN = 0;
        for (int i = 0; i < _listMess.Count; i++)
        {
            GameObject g = GameObject.Instantiate(prefabMessItem);
            // Only messages with isread equal to 0 count as unread.
            if (_listMess[i].type == 1)
            {
                if (_listMess[i].isread == 0)
                {
                    numNT++;
                }
                g.transform.SetParent(contentNhanThuong.transform, false);
            }
            else
            {
                if (_listMess[i].isread == 0)
                {
                    numTN++;
                }
                g.transform.SetParent(contentTinNhan.transform, false);
            }
            MessItem item = g.GetComponent<MessItem>();
            item.initInfo(_listMess[i]);
            listMess.Add(item);
        }
        // For example, 3 unread rewards shows "(3)". A count of zero clears the label.
        if (numNT > 0)
        {
            textNumNT.text = "(" + numNT + ")";
        }
        else
        {
            textNumNT.text = string.Empty;
        }
        if (numTN > 0)
        {
            textNumTN.text = "(" + numTN + ")";
        }
        else
        {
            textNumTN.text = string.Empty;
        }
    }

}
