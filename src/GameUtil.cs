/*
 * Turns client dictionary keys such as "#{12}" into display strings: the number inside is parsed,
 * its StrDictionary entry is fetched through CCEntityFactory, and its word is formatted with the
 * caller's arguments. GetDicByID builds the key from a plain ID, and bad keys return the key with
 * an error tag instead.
 */
using UnityEngine;
using LitJson;

public class GameUtil
{
    private static GameUtil m_instance;//设置GameUtil单例

    public static GameUtil getSingle()
    {
        // The shared instance is created on the first call and reused after that.
        if (m_instance == null)
        {
            m_instance = new GameUtil();
        }
        return m_instance;
    }

    /// <summary>
    /// 根据客户端字典名字 查询出相应的字典信息 并且带参数
    /// </summary>
    public static string GetClientDictionaryString(string ClientDictionaryStr, params object[] args)
    {
        if (string.IsNullOrEmpty(ClientDictionaryStr))
        {
            return "EmptyString -- ClientDictionary ERROR0";
        }

        if (ClientDictionaryStr.Length < 3)
        {
            return ClientDictionaryStr + " -- ClientDictionary ERROR1 Length < 3";
        }

        //去掉#{}
        string strID = ClientDictionaryStr.Substring(2, ClientDictionaryStr.Length-3);
        // int.Parse throws a FormatException when the remaining text is not an integer.
        StrDictionary strDic = CCEntityFactory.create<StrDictionary>(int.Parse(strID));

        if (strDic != null)
        {
            // "#r" markers become line breaks after formatting.
            return string.Format(strDic.word, args).Replace("#r", "\n");
        }

        return ClientDictionaryStr + " -- ClientDictionary ERROR2";
    }
    /// <summary>
    /// 根据字典ID来查询字符串
    /// </summary>
    public static string GetDicByID( int dicID,params object[] args){
        return GetClientDictionaryString("#{" + dicID.ToString() + "}", args);
    }

}
