/*
 * Acts as a global store of static game data: links, product, SMS and charging configs, game and
 * bet lists, exchange rates, chat, gifts, events, user settings and last match results. Every list
 * starts empty, so both lookup methods return null until entries are added.
 */
using System.Collections.Generic;

public class InfoGame {
	public static string linkGame = "http://game.example";
	public static List<Product> listProduct = new List<Product>();
	public static string linkForum = "http://forum.example/";
	public static string TXT_PhoneNumber = "0900000000";
	public static bool isActive9029 = false;
	public static bool isGetPass9029 = false;
	public static SMSInfo getPassSMS = new SMSInfo();
	public static bool isAutoWithdraw = false;
	public static int typeActive = 1;
	public static SMSInfo activeSMS = new SMSInfo();
	public static ChargingConfig chargingConfig = new ChargingConfig();
	public static StoreConfig storeConfig = new StoreConfig();
	public static List<SMSInfo> smsInfo = new List<SMSInfo>();
	public static List<SMSInfo> sms9029Info = new List<SMSInfo>();
	public static List<GameInfo> listGame = new List<GameInfo>();
	public static List<MucCuocInfo> mucCuoc = new List<MucCuocInfo>();
	public static List<TyGia> tygias = new List<TyGia>();
	public static bool isAnBanFull = false;
	public static bool isHienBanNho = false;
	public static bool isHienActive = false;

	/// <summary>
	/// Returns the first game whose index field equals the argument, scanning in list order; later
	/// duplicates are never reached, and no match gives null.
	/// </summary>
	public static GameInfo getGameInfo(int index)
	{
		for(int i = 0; i < listGame.Count; i++)
		{
			if(listGame[i].index == index)
			{
				return listGame[i];
			}
		}	
		return null;
	}
	public static HostInfo hostInfo = new HostInfo();
	public static AlertInfo alertInfo = new AlertInfo();
	/// <summary>
	/// Does the same linear search over mucCuoc, matching the money field exactly; callers must
	/// handle a null result.
	/// </summary>
	public static MucCuocInfo getMucCuocInfo(int money)
	{
		for(int i = 0; i < mucCuoc.Count; i++)
		{
			if(mucCuoc[i].money == money)
			{
				return mucCuoc[i];
			}
		}
		return null;
	}

	public static bool isTuChoiAll = false;
	public static MainInfo mainInfo = new MainInfo();
	/// <summary>
	/// Maps an int key to a list of chat strings; indexing a key that was never added throws
	/// KeyNotFoundException.
	/// </summary>
	public static Dictionary <int, List<string>> ListChat = new Dictionary<int, List<string>>();
	public static List<GiftInfo> listGift = new List<GiftInfo>();
	public static List<MyEvent> listEvent = new List<MyEvent>();

	public static int numQuest = 0;

	public static bool inChargingEvent = false;
	
	public static class Setting {
		public static bool music = true;
		public static bool sound = true;
		public static bool nhanLoiMoiChoi = true;
		public static bool ready = true;

	}
	public static class KetquaVanDau{
		/// <summary>
		/// Holds -1 until a result is stored.
		/// </summary>
		public static int gameID = -1;
		public static List<PlayerInfoOver> playerInfo = new List<PlayerInfoOver>();
	}
}
