/*
 * Each getter returns the Chinese text when sl is one of the three Chinese SystemLanguage values,
 * and the English text for any other value. The coin cost of 5 appears in both languages' strings.
 */
using UnityEngine;

/// <summary>
/// Short shop texts: Chinese for the Chinese languages, English otherwise. Menu sets sl.
/// </summary>
public static class Language
{
    public static SystemLanguage sl;

    static bool Chinese()
    {
        // ChineseSimplified and ChineseTraditional are separate enum values from Chinese, so all
        // three are checked.
        return sl == SystemLanguage.Chinese || sl == SystemLanguage.ChineseSimplified || sl == SystemLanguage.ChineseTraditional;
    }

    public static string GetPurchaseText()
    {
        return Chinese() ? "购买" : "Buy ";
    }

    public static string GetEachTipsText()
    {
        return Chinese() ? "金币不足，每页提示需要5金币" : "Not enough coins: a hint page costs 5";
    }

    public static string WatchTipsWithCoins()
    {
        return Chinese() ? "5金币看提示" : "Hint for 5 coins";
    }

    public static string GetAllTips()
    {
        return Chinese() ? "所有关卡提示" : "Hints for all levels";
    }

    public static string GetNowTips()
    {
        return Chinese() ? "本关提示" : "Hints for this level";
    }

    public static string GetOtherTips()
    {
        return Chinese() ? "其他结局提示" : "Hints for other endings";
    }

    public static string GetCheckText()
    {
        return Chinese() ? "查看" : "View";
    }
}
