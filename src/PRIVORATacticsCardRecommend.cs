/*
 * Parses the contexts column into PRIVORATacticsCard entries and into a de-duplicated list of card
 * ids. Both results are built on first read and then cached. getSameTacticsCards scans the parsed
 * entries for every pair with a given id. Pairs are separated by ';' and each pair's id and
 * position by ','. PRIVORATacticsCard is the plain id and position record that the parsing
 * produces.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 特殊球员
/// </summary>
public class PRIVORATacticsCardRecommend : PRIVORAAsyncNetEntity
{
    [PRIVORATableCol]
    public string name;     //说明
    [PRIVORATableCol]
    public string contexts;  //球员Id路位置组合(球员Id,球员位置;球员Id,球员位置）


    PRIVORATacticsCard[] tacticsCards_;
    [PRIVORAIgnore]
    public PRIVORATacticsCard[] tacticsCards
    {
        get
        {
            // Example: "1001,2;1002,3;1001,5;" splits into four pieces. The empty last one is
            // dropped, leaving three cards. An empty contexts keeps the result null on every read.
            if (tacticsCards_ == null && contexts != "")
            {
                string[] tempLocalString = contexts.Split(';');
                int tempLen = tempLocalString.Length - 1;
                if (tempLocalString[tempLen] != "")
                {
                    tempLen = tempLocalString.Length;
                }

                tacticsCards_ = new PRIVORATacticsCard[tempLen];
                for (int i = 0; i < tempLen; i++)
                {
                    var temp = tempLocalString[i].Split(',');
                    // A piece that does not have exactly two comma parts leaves a null slot. The
                    // position number is cast to PRIVORACardPostion without a range check.
                    if (temp.Length == 2)
                    {
                        tacticsCards_[i] = new PRIVORATacticsCard
                        {
                            id = int.Parse(temp[0]),
                            footballerPostion = (PRIVORACardPostion)int.Parse(temp[1]),
                        };
                    }
                }
            }

            return tacticsCards_;
        }
    }

    int[] tacticsCardIds_;

    [PRIVORAIgnore]
    public int[] tacticsCardIds
    {
        get
        {
            // Unlike tacticsCards, this is cached even when contexts is empty, in which case it is
            // an empty array.
            if (tacticsCardIds_ == null)
            {
                var list = new List<int>();
                if (contexts != "")
                {
                    string[] tempLocalString = contexts.Split(';');
                    int tempLen = tempLocalString.Length - 1;
                    if (tempLocalString[tempLen] != "")
                    {
                        tempLen = tempLocalString.Length;
                    }

                    for (int i = 0; i < tempLen; i++)
                    {
                        var temp = tempLocalString[i].Split(',');
                        if (temp.Length == 2)
                        {
                            int id = int.Parse(temp[0]);
                            // Ids keep their first-seen order and appear once. For the example
                            // above the result is [1001, 1002].
                            if (!list.Contains(id))
                            {
                                list.Add(id);
                            }
                        }
                    }
                }

                tacticsCardIds_ = list.ToArray();
            }

            return tacticsCardIds_;
        }
    }

    /// <summary>
    /// 相同球员
    /// </summary>
    public PRIVORATacticsCard[] getSameTacticsCards(int cardId)
    {
        var list = new List<PRIVORATacticsCard>();
        if (tacticsCards!= null)
        {
            for (int i = 0; i < tacticsCards.Length; i++)
            {
                if (tacticsCards[i].id == cardId)
                {
                    list.Add(tacticsCards[i]);
                }
            }
        }
        return list.ToArray();
    }
}

/// <summary>
/// Plain record filled by the contexts parsing: a card id and the position it is placed in.
/// </summary>
public class PRIVORATacticsCard
{
    public int id;
    public PRIVORACardPostion footballerPostion;
}
