/*
 * Collects asset path strings for cards, mini-game controls, poker hand types, result ranks,
 * popups and buttons, grouped by the screen that uses them. None carries a file extension, and all
 * are non-readonly statics that any code may reassign.
 */
using UnityEngine;

public class SpritePath  {
	public static string CARD_ALL = "images/Gameplay/cardall";
	public static string CARD_SELECT = "images/Gameplay/selectCard";
	public static string TX_DOT_TAI = "images/Minigame/Taixiu/btn_tai";
	public static string TX_DOT_XIU = "images/Minigame/Taixiu/btn_xiu";
	public static string TX_BUTTONBET = "images/Minigame/Taixiu/taixiu_khung_tien1";
	public static string TX_BUTTONBET_FOCUS = "images/Minigame/Taixiu/taixiu_khung_tien2";
	public static string TX_XUCXAC = "images/Minigame/Taixiu/xx0";
	public static string AVATAR =  "images/Popup/avatar";
	/// <summary>
	/// Ends in a slash, so it is a folder prefix: a file name must be appended before it names a
	/// single asset.
	/// </summary>
	public static string EMO = "images/Gameplay/Emo/";
	public static string BAR_TABLE1 = "images/Room/chonphong_ds_bar_bg1";
	public static string BAR_TABLE2 = "images/Room/chonphong_ds_bar_bg2";
	public static string ACTION_BOLUOT = "images/Gameplay/action_boluot";
	public static string ACTION_THEO = "images/Gameplay/Poker/action_theo";
	public static string ACTION_TO = "images/Gameplay/Poker/action_to";
	public static string ACTION_UPBO = "images/Gameplay/Poker/action_upbo";
	public static string ACTION_XEM = "images/Gameplay/Poker/action_xembai";
	public static string BUTTON_BACK_1 = "images/Menu/back";
	public static string BUTTON_BACK_2 = "images/Gameplay/back2";

	public static string POKER_TYPE_MAUTHAU = "images/Gameplay/Poker/type_mauthau";
	public static string POKER_TYPE_DOI = "images/Gameplay/Poker/type_doi";
	/// <summary>
	/// Holds the same path as POKER_TYPE_DOI, so both names yield one image.
	/// </summary>
	public static string POKER_TYPE_DOIJ = "images/Gameplay/Poker/type_doi";
	public static string POKER_TYPE_THU = "images/Gameplay/Poker/type_thu";
	public static string POKER_TYPE_SAMCO = "images/Gameplay/Poker/type_samco";
	public static string POKER_TYPE_SANH = "images/Gameplay/Poker/type_sanh";
	public static string POKER_TYPE_THUNG = "images/Gameplay/Poker/type_thung";
	public static string POKER_TYPE_CULU = "images/Gameplay/Poker/type_culu";
	public static string POKER_TYPE_TUQUY = "images/Gameplay/Poker/type_tuquy";
	public static string POKER_TYPE_THUNGPHASANH = "images/Gameplay/Poker/type_thungphasanh";
	/// <summary>
	/// Unlike the other hand-type entries, this path sits under the Minigame folder rather than
	/// Gameplay/Poker.
	/// </summary>
	public static string POKER_TYPE_NOHU = "images/Minigame/nohu";
	public static string POKER_TYPE_NGUQUY = "images/Gameplay/Poker/type_nguquy";

	public static string MAUBINH_CHI_TEXT = "images/Gameplay/chi";
	/// <summary>
	/// Six paths picked by position, so reordering the entries changes which image an index yields;
	/// an index outside 0 to 5 throws IndexOutOfRangeException.
	/// </summary>
	public static string[] MAUBINH_THANG_TRANG = 
		new string[]{"images/Gameplay/Maubinh/maubinh_3caisanh",
		"images/Gameplay/Maubinh/maubinh_3caithung",
		"images/Gameplay/Maubinh/maubinh_lucphebon",
		"images/Gameplay/Maubinh/maubinh_5doi1sam",
		"images/Gameplay/Maubinh/maubinh_sanhrong",
		"images/Gameplay/Maubinh/maubinh_rongcuon"};

	public static string MAUBINH_LUNG = "images/Gameplay/rank_lung";
	public static string MAUBINH_SAPCHI = "images/Gameplay/Maubinh/sapchi";
	public static string MAUBINH_XEPXONG = "images/Gameplay/Maubinh/xepxong";

	public static string RANK_MOM = "images/Gameplay/rank_mom";
	public static string RANK_CONG = "images/Gameplay/rank_cong";
	public static string RANK_U = "images/Gameplay/rank_u";
	public static string RANK_THANG = "images/Gameplay/rank_thang";
	public static string RANK_THANG_TRANG = "images/Gameplay/rank_thangtrang";

	/// <summary>
	/// Tab button pair: the first path is the plain state and the second the focused one, like the
	/// other *_FOCUS pairs below.
	/// </summary>
	public static string BUTTON_TAB = "images/Popup/top_btn1";
	public static string BUTTON_TAB_FOCUS = "images/Popup/top_btn2";

	public static string NHIEMVU = "images/Popup/nv";
	public static string PRODUCT = "images/Popup/product";
	public static string VIETTEL = "images/Popup/viettel";
	public static string VINAPHONE = "images/Popup/vinaphone";
	public static string MOBIFONE = "images/Popup/mobifone";
	public static string DOITHUONG_BKG_1 = "images/Popup/doithuong_ds_bg1";
	public static string DOITHUONG_BKG_2 = "images/Popup/doithuong_ds_bg2";

	public static string EVENT_BKG_1 = "images/Popup/button_event1";
	public static string EVENT_BKG_2 = "images/Popup/button_event2";

	public static string COIN_SPRITE = "images/Gameplay/coin";


	/// <summary>
	/// Bet button pair in one mini-game folder; the _PS pair below points into a different folder,
	/// so changing one pair leaves the other as it was.
	/// </summary>
	public static string BUTTON_BET = "images/Minigame/Minipoker/btn_cuoc1";
	public static string BUTTON_BET_FOCUS = "images/Minigame/Minipoker/btn_cuoc2";

	public static string BUTTON_BET_PS = "images/Minigame/Trungphucsinh/trung_btn_cuoc0";
	public static string BUTTON_BET_FOCUS_PS = "images/Minigame/Trungphucsinh/trung_btn_cuoc1";

	/// <summary>
	/// Another folder prefix ending in a slash; a file name is appended to it.
	/// </summary>
	public static string TRUNGPHUCSINH = "images/Minigame/Trungphucsinh/";

	/// <summary>
	/// Two light images in the same folder, differing only in their trailing digit.
	/// </summary>
	public static string LIGHT1 = "images/Minigame/Quayso/quayso_light1";
	public static string LIGHT2 = "images/Minigame/Quayso/quayso_light2";
}
