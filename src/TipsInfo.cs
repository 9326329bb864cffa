/*
 * Builds the lookup key for tip texts: total joins gameID, page and language in that order,
 * matching the keys ReadXml stores.
 */
using UnityEngine;

public class TipsInfo
{
    public string gameID,
            page, language;

    public TipsInfo(string gameID, string page, string language)
    {
        this.gameID = gameID;
        this.page = page;
        this.language = language;
    }

    public TipsInfo(int gameID, int page, SystemLanguage language)
    {
        this.gameID = gameID.ToString();
        this.page = page.ToString();
        // All three Chinese variants share one tag. Other languages leave language null, which
        // concatenates as empty, so (3, 12, French) gives total "312".
        switch (language)
        {
            case SystemLanguage.Chinese:
                this.language = "中国";
                break;
            case SystemLanguage.ChineseSimplified:
                this.language = "中国";
                break;
            case SystemLanguage.ChineseTraditional:
                this.language = "中国";
                break;
            case SystemLanguage.English:
                this.language = "美国";
                break;
            case SystemLanguage.Japanese:
                this.language = "日本";
                break;
        }
    }

    public string total
    {
        get
        {
            return gameID + page + language;
        }
    }
}
