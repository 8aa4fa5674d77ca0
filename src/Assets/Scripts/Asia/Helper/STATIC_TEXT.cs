/*
 * Keeps fixed display label strings in static fields, so any code can read them by name or swap
 * them at runtime.
 */
using UnityEngine;

public static class STATIC_TEXT
{
	public static string TXT_FOLD = "ÚP BÀI";
	public static string TXT_CHECK_FOLD = "ÚP/XEM";
	public static string TXT_CHECK = "XEM BÀI";
	public static string TXT_CALL = "THEO";
	public static string TXT_CALL_ANY = "THEO HẾT";
	public static string TXT_RAISE = "TỐ";
	public static string TXT_ALLIN = "TẤT TAY";

	public static string TXT_DONGY = "ĐỒNG Ý";

}
