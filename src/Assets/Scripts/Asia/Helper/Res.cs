/*
 * Holds static server address, port, version values, display strings and room constants, plus a
 * helper that turns a dotted version string into an integer.
 */
using UnityEngine;

public class Res  {
	public static string support_thecao = "http://support.example/card";
	public static string support_sms = "http://support.example/sms";
	public static string support_doithuong = "http://support.example/redeem";
	public static string support_gopy = "http://support.example/feedback";
	public static string facebook = "https://www.facebook.com/example.page";


	public static string IP1 = "203.0.113.2";
	public static string IP2 = "gameserver.example";
	public static string IP3 = "127.0.0.1";
	/// <summary>
	/// IP copies IP2 once, when the type is initialized, so later changes to IP2 don't reach it.
	/// </summary>
	public static string IP = IP2;
	public static int PORT = 3000;
	public static int version_code = 4;
	public static string version = "1.0.0";
	public static string Unit = "Xu";
	public static string SAM = "Sâm";
	public static string NEW_MAUBINH = "Mậu Binh";
	public static int ROOMTAPSU = 1;
	public static int ROOMDAIGIA = 2;
	public static int ROOMVIP = 3;
	public const int PHOM = 0;
	public const int XITO = 2;

	/// <summary>
	/// Removes each '.' and parses what is left; results under 100 are scaled by ten, so "1.2"
	/// gives 12 then 120, while "1.0.0" stays 100.
	/// </summary>
	public static int versionToInt(string v)
	{
		string str = string.Empty;
		for(int i = 0; i < v.Length; i++)
		{
			if(v[i] != '.')
			{
				str += v[i];
			}
		}
		int version = int.Parse(str);
		if(version < 100)
			version *= 10;
		return version;
	}
}
