using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// For the start: a table prefab as Unity's asset holds it. Engine.Prefab fills the fields from the types, with as many
// seats and buttons as BuildScene names; this places the seats and adds the prefabs its GameObject fields take, each
// seat's CommonPlayer (with its timer and chat parts), the PlayerState layer that Player finds by its tag, and the
// buttons' labels and toggles. The start's Complete then drops the game controller and table that the code finds or sets itself.
public static class CasinoPrefab
{
    public static GameObject Make(System.Type type)
    {
        GameObject prefab = Engine.Prefab(type);
        CasinoController casino = prefab.GetComponent<CasinoController>();
        add(prefab.transform, Engine.Prefab(typeof(Transform))).name = "PlayerState";
        // the seats round a 1280x720 screen (the deck in the middle, below): me at the bottom and the others counterclockwise,
        // each seat's cards on it, mine running from its left
        for (int i = 0; i < casino.players.Length; i++)
        {
            float angle = Mathf.PI * (2f * i / casino.players.Length - 0.5f);
            casino.players[i].transform.position = new Vector3(640 + 540 * Mathf.Cos(angle), 360 + 260 * Mathf.Sin(angle));
        }
        for (int i = 0; i < casino.cardTransform.Length; i++)
        {
            casino.cardTransform[i].position = casino.cardNumbers[i].position = casino.players[i].transform.position + new Vector3(i == 0 ? -250 : 0, 0);
        }
        // where my seat stands while playing: Mậu binh moves it left of my three rows of cards
        casino.myPlayerPositionPlaying.position = casino.players[0].transform.position + new Vector3(casino is MauBinhController ? -180 : 0, 0);
        foreach (Player player in casino.players)
        {
            CommonPlayer common = add(player.transform, Engine.Prefab<CommonPlayer>()).GetComponent<CommonPlayer>();
            common.player.transform.SetParent(null);
            common.player = null;
            // the seat's parts sit in its body; the chat bubble and the kick panel start hidden; an empty seat shows the invite button
            foreach (Component part in new Component[] { common.imageAvatar, common.imageMaster, common.imageReady, common.timer, common.chat, common.textName, common.textMoney, common.winEffect, common.InfoKickPanel })
            {
                part.transform.SetParent(common.body.transform, false);
            }
            common.chat.gameObject.SetActive(false);
            common.InfoKickPanel.gameObject.SetActive(false);
            common.invite.AddComponent<Button>();
            player.currentStateImage.transform.SetParent(null);
            player.currentStateImage = null;
        }
        casino.cardGroup.cardCommonPrefab = casino.cardGroupSpecial.cardCommonPrefab = Engine.Prefab<CommonCard>();
        casino.commonCasino.prefabMoneyTextEff = Engine.Prefab<TextEff>();
        casino.commonCasino.prefabCustomTextEff = Engine.Prefab<TextEffCustom>();
        casino.tableCardPosition.position = new Vector3(640, 360); // the middle: CardGroup deals from (0,0) without moving
        if (casino is PhomController) ((PhomController)casino).drawCardButton.transform.position = casino.tableCardPosition.position;
        HasBuyInCasino buyIn = casino as HasBuyInCasino;
        if (buyIn != null)
        {
            buyIn.chipGroup.chipPrefab = Engine.Prefab<Chip>();
            add(buyIn.chipGroup.pot.transform, buyIn.chipGroup.potMoneyText.gameObject);
            if (casino is Joker17Controller)
            {
                // its layout is the prefab's: my five cards centred on my seat
                buyIn.myCardMargin = buyIn.showDownMargin = 50f;
                buyIn.myPlayerCardPosition = casino.players[0].transform.position + new Vector3(-buyIn.myCardMargin * 2, 0);
            }
            foreach (Button button in buyIn.raiseButtons)
            {
                add(button.transform, Engine.Prefab<Text>());
                add(button.transform, Engine.Prefab<Toggle>());
            }
        }
        if (casino is BaCayController)
        {
            foreach (Button button in ((BaCayController)casino).baCayBetButton)
            {
                add(button.transform, Engine.Prefab<Text>());
            }
            foreach (Button button in buyIn.raiseButtons.Append(buyIn.buttonRutTien))
            {
                button.gameObject.SetActive(false); // Ba cây bets with its own buttons, without buy-in
            }
        }
        MauBinhController mauBinh = casino as MauBinhController;
        if (mauBinh != null)
        {
            // the chi texts and "binh lủng" show and hide with their group
            foreach (Text text in mauBinh.allChiText) text.transform.SetParent(mauBinh.chiTextGroup.transform, false);
            mauBinh.binhLungText.transform.SetParent(mauBinh.chiTextGroup.transform, false);
            mauBinh.binhLungText.AddComponent<Text>().text = "Binh lủng";
        }
        SamController sam = casino as SamController;
        if (sam != null)
        {
            sam.baoSamIcon.gameObject.AddComponent<Button>();
            foreach (Component hidden in new Component[] { sam.buttonBaoSam, sam.buttonHuyBaoSam, sam.baoSamIcon, sam.baoSamCountdown })
            {
                hidden.gameObject.SetActive(false);
            }
        }
        return prefab;
    }

    static GameObject add(Transform parent, GameObject child)
    {
        child.transform.SetParent(parent, false);
        return child;
    }
}
