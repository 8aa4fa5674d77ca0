/*
 * Drives one seat's on-screen panel: avatar, master and ready badges, name, money, turn timer,
 * chat bubble, win effect and kick/info panel, with the owning Player found on the parent object
 * in Start. While the win effect is shown, Update spins it. Clicking the seat either toggles the
 * kick panel or requests the player's info through SendData.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonPlayer : MonoBehaviour {
	public GameObject body, invite;
	public Image imageAvatar, imageMaster, imageReady;
	public TimeTurn timer;
	public Chat chat;
	public Text textName, textMoney;
	public Image winEffect, InfoKickPanel;
    public Player player;
    bool isShowPanel;

    private void Start()
    {
        player = transform.parent.gameObject.GetComponent<Player>();
    }

    private void Update()
    {
        if(winEffect != null && winEffect.isActiveAndEnabled)
        {
            winEffect.transform.RotateAround(winEffect.transform.position, new Vector3(0, 0, 1), 2.5f);
        }
    }

    public void onClickInvite()
    {
        SendData.onGetListInvite();
    }

    public void onClickPlayer()
    {
        // The kick panel is offered only when all of these hold: the casino is a HasMasterCasino,
        // the clicked seat is not the local player, and the player at index 0 of the casino's list
        // is master.
        if (player.casino is HasMasterCasino && !player.isMyPlayer() && player.casino.players[0].playerInfo.isMaster)
        {
            showInfoPanel(!isShowPanel);
        }else
        {
            onInfo();
        }
    }

    public void showInfoPanel(bool show)
    {
        // Returning early when the state is unchanged keeps the flag and the panel's visibility in
        // step.
        if (isShowPanel == show)
            return;
        isShowPanel = show;
        InfoKickPanel.gameObject.SetActive(show);
    }

    public void onKick()
    {
        SendData.onKick(player.playerInfo.nick);
        showInfoPanel(false);
    }

    public void onInfo()
    {
        SendData.onViewInfoFriend(player.playerInfo.nick);
        showInfoPanel(false);
    }
}
