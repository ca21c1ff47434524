/*
 * Holds one table row of unlock levels, shop VIP levels, costs and two chat id lists. The two
 * lists arrive as comma-separated strings. The chatQuickIds_ and chatEmojiIds_ properties parse
 * them into int arrays on first read and keep the result in private cache fields. Later reads
 * return the cached array, so changing the string afterwards does not change the array.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// 各种基础数据，比如数值数据
/// </summary>
public class PRIVORAConstData : PRIVORAAsyncNetEntity
{

    /// <summary>
    /// 解锁社团等级
    /// </summary>
    [PRIVORATableColAttribute]
    public int societyOpenLv;

    /// <summary>
    /// 创建社团等级
    /// </summary>
    [PRIVORATableColAttribute]
    public int societyCreateLv;

    /// <summary>
    /// 开启VIP功能等级
    /// </summary>
    [PRIVORATableColAttribute]
    public int societyOpenVipLv;

    [PRIVORATableColAttribute]
    public int shopRichOpenVipLv;
    
    [PRIVORATableColAttribute]
    public int shopMysticVipLv;

    /// <summary>
    /// 解锁继承经典卡等级
    /// </summary>
    [PRIVORATableColAttribute]
    public int inheritClassicCardLv;

    /// <summary>
    /// 开启冲刺赛
    /// </summary>
    [PRIVORATableColAttribute]
    public int topSpeedOpenLv;

    /// <summary>
    /// 开启资格赛等级
    /// </summary>
    [PRIVORATableColAttribute]
    public int qualifingLv;

    /// <summary>
    /// 修改名字花费钻石
    /// </summary>
    [PRIVORATableColAttribute]
    public int changeSocietyNameDiamond;

    /// <summary>
    /// 社团商店开启等级
    /// </summary>
    [PRIVORATableColAttribute]
    public int shopSocietyOpenLv;

    /// <summary>
    /// 联赛商店开启赛联赛等级
    /// </summary>
    [PRIVORATableColAttribute]
    public int shopLeagueOpenLv;
    
    /// <summary>
    /// 金钱商店开启金钱等级
    /// </summary>
    [PRIVORATableColAttribute]
    public int shopGoldOpenLv;
    
    /// <summary>
    /// 锦标赛商店开启等级
    /// </summary>
    [PRIVORATableColAttribute]
    public int shopArenaOpenLv;
    
    /// <summary>
    /// 开启个性签名名人堂
    /// </summary>
    [PRIVORATableColAttribute]
    public int pataLv;

    /// <summary>
    /// 开启足球场馆衣橱
    /// </summary>
    [PRIVORATableColAttribute]
    public int freeArmorOpenLv;

    [PRIVORATableColAttribute]
    public int showSocietyMatchTipTime;

    /// <summary>
    /// Comma-separated integer ids, parsed by chatQuickIds_, for example "3,7,12,".
    /// </summary>
    [PRIVORATableColAttribute]
    public string matchChatQuickIds;
    /// <summary>
    /// Cache for chatQuickIds_. It stays null until the first read, and also stays null while the
    /// string is empty.
    /// </summary>
    int[] matchChatQuickIds_;

    [PRIVORATableColAttribute]
    public string matchChatEmojiIds;
    int[] matchChatEmojiIds_;

    /// <summary>
    /// 实时对战快速短语
    /// </summary>
    [PRIVORAIgnore]
    public int[] chatQuickIds_
    {
        get
        {
            // Parsing happens only once, and only for a non-empty string. An empty string makes
            // the property return null, not an empty array.
            if (matchChatQuickIds_ == null && matchChatQuickIds != "")
            {
                string[] fids = matchChatQuickIds.Split(',');
                int len = fids.Length;
                // A trailing comma leaves one empty last piece, so it is dropped from the count.
                // Example: "3,7,12," splits into four pieces, len becomes 3, and the result is
                // {3,7,12}.
                if (fids[len-1] == "")
                    len = fids.Length - 1;
                matchChatQuickIds_ = new int[len];
                for (int i = 0; i < len; i++)
                {
                    matchChatQuickIds_[i] = int.Parse(fids[i]);
                }
            }
            return matchChatQuickIds_;
        }
    }

    /// <summary>
    /// 实时对战快速表情
    /// </summary>
    [PRIVORAIgnore]
    public int[] chatEmojiIds_
    {
        get
        {
            // Same lazy parse as chatQuickIds_, applied to matchChatEmojiIds. An empty string also
            // returns null here.
            if (matchChatEmojiIds_ == null && matchChatEmojiIds != "")
            {
                string[] fids = matchChatEmojiIds.Split(',');
                int len = fids.Length;
                if (fids[len-1] == "")
                    len = fids.Length - 1;
                matchChatEmojiIds_ = new int[len];
                for (int i = 0; i < len; i++)
                {
                    matchChatEmojiIds_[i] = int.Parse(fids[i]);
                }
            }
            return matchChatEmojiIds_;
        }
    }

}
