/*
 * Rules dialog with one button per game id in listLuatChoi, created in Start. SetFocus disables
 * the chosen button, fills the header and rules text from GameIDMap, and shows extra rule images
 * for some ids. If OnShow runs before Start, the id is stored and Start focuses it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DialogLuatChoi : MyDialogs
{

    public Text textHeader;
    public GameObject content;
    public ScrollRect scrollText;
    public Text textLuatChoi;
    public GameObject prefabButtonLuatChoi;
    public Image ruleMiniPoker;
    public Image ruleTPS1;
    public Image ruleTPS2;
    private Dictionary<int, Button> listButtonLuatChoi;
    private Button currentButton;
    /// <summary>
    /// Button order; each id must exist in GameIDMap.
    /// </summary>
    private int[] listLuatChoi = new int[] { 1, 6, 0, 8, 2, 5, 4, 3, 9, 11, 10, 12};
    /// <summary>
    /// -1 means no game was requested, so Start focuses the first id in listLuatChoi.
    /// </summary>
    private int currentGameID = -1;
    void Start()
    {
        listButtonLuatChoi = new Dictionary<int, Button>();
        for (int i = 0; i < listLuatChoi.Length; i++)
            CreateButton(listLuatChoi[i]);
        if (currentGameID == -1)
            SetFocus(listLuatChoi[0]);
        else
            SetFocus(currentGameID);
    }

    void Update()
    {

    }

    public void OnShow(int gameID)
    {
        base.OnShow();
        // A null dictionary means Start has not run yet, so the buttons are not built.
        if (this.listButtonLuatChoi == null)
        {
            this.currentGameID = gameID;
        }
        else
        {
            this.SetFocus(gameID);
        }
    }

    public void CreateButton(int gameID)
    {
        GameData gameData = GameIDMap.Get(gameID);
        GameObject g = Instantiate(prefabButtonLuatChoi);
        Button buttonLuatChoi = g.GetComponent<Button>();
        buttonLuatChoi.transform.SetParent(content.transform);
        buttonLuatChoi.transform.localScale = Vector3.one;
        buttonLuatChoi.GetComponentInChildren<UnityEngine.UI.Text>().text = gameData.name_short;
        listButtonLuatChoi[gameID] = buttonLuatChoi;
        buttonLuatChoi.onClick.AddListener(() =>
        {
            SetFocus(gameID);
        });
    }

    public void SetFocus(int gameID)
    {
        currentGameID = gameID;
        Button buttonLuatChoi = listButtonLuatChoi[gameID];
        // Clicking the already-focused game changes nothing.
        if (currentButton != null && currentButton == buttonLuatChoi)
        {
            return;
        }
        ruleMiniPoker.gameObject.SetActive(false);
        ruleTPS1.gameObject.SetActive(false);
        ruleTPS2.gameObject.SetActive(false);
       
        if (currentButton != null) {
            currentButton.interactable = true;
        }
        currentButton = buttonLuatChoi;
        buttonLuatChoi.interactable = false;
        this.textLuatChoi.text = GameIDMap.Get(gameID).luatchoi;
        textHeader.text = "LUẬT CHƠI " + GameIDMap.Get(gameID).name_short.ToUpper();
        // Scrolls the rules text back to the top.
        this.scrollText.verticalNormalizedPosition = 1;
        // Ids 10 and 12 add image rules; the three images were hidden above.
        if (gameID == 10)
        {
            ruleMiniPoker.gameObject.SetActive(true);
        }
        else if (gameID == 12)
        {
            ruleTPS1.gameObject.SetActive(true);
            ruleTPS2.gameObject.SetActive(true);
        }
    }
}
