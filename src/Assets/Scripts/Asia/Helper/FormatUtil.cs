/*
 * Formats money and seconds for display, with dots grouping thousands and a comma before decimals;
 * each Unit form is its NoUnit form plus a space and Res.Unit.
 */
using System;
using System.Globalization;

public class FormatUtil
{
    private static NumberFormatInfo format = new NumberFormatInfo { NumberGroupSeparator = ".", NumberDecimalSeparator = "," };

    //1.500.000 Xu
    public static string formatMoneyDetail(int money)
    {
        return formatMoneyDetailNoUnit(money) + " " + Res.Unit;
    }
    public static string formatMoneyDetailNoUnit(int money)
    {
        return money.ToString("#,0", format);
    }
    //1,5M Xu
    public static string formatMoney(int money)
    {
        return formatMoneyNoUnit(money) + " " + Res.Unit;
    }
    public static string formatMoneyNoUnit(int money)
    {
        string[] units = { "", "K", "M", "B" };
        int unit = 0;
        decimal value = money;
        // Divides by 1000 per step, stopping at B. For example, 1,234,567 becomes 1.234567 with M
        // and is rounded toward zero to "1,23M"; Math.Abs lets -2500 become "-2,5K".
        while (Math.Abs(value) >= 1000 && unit < units.Length - 1)
        {
            value /= 1000;
            unit++;
        }
        return Math.Round(value, 2, MidpointRounding.ToZero).ToString("0.##", format) + units[unit];
    }
    //mm:ss
    public static string formatTime(int seconds)
    {
        // 125 seconds gives "02:05".
        return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }
    public static string formatLongString(string text, int maxLength)
    {
        // The result can be up to three characters longer than maxLength.
        return text.Length > maxLength ? text.Substring(0, maxLength) + "..." : text;
    }
}
