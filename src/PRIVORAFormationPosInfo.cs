using System;
using UnityEngine;

/// <summary>
/// Table row for one formation slot: field position, card position and recommended cards.
/// </summary>
[System.Serializable]
public class PRIVORAFormationPosInfo : PRIVORATableEnity
{
    /// <summary>
    /// 11
    /// </summary>
    [PRIVORATableCol]
    public float x;
    /// <summary>
    /// 765
    /// </summary>
    [PRIVORATableCol]
    public float y;

    /// <summary>
    /// 1
    /// </summary>
    [PRIVORATableCol]
    public PRIVORACardPostion cardPosition;

    /// <summary>
    /// 1002
    /// </summary>
    [PRIVORATableCol]
    public int tipBg;

    /// <summary>
    /// 1909;3915;2906
    /// </summary>
    [PRIVORATableCol]
    public string recommendCardIds;

    /// <summary>
    /// Parsed cache of recommendCardIds. It stays null when the column is "0".
    /// </summary>
    [PRIVORAIgnore]
    private int[] cardIds_;

    public int[] cardIds
    {
        get
        {
            // "0" means there are no recommendations, and the getter then returns null. Splitting
            // is on ';' or ',', so other separators leave a single entry for Convert.ToInt32 to
            // parse, which throws when it is not a number.
            if (cardIds_ == null && !recommendCardIds.Equals("0"))
            {
                string[] stringArr = recommendCardIds.Split(';', ',');
                // Split always returns at least one element, so the array is always created on
                // this path.
                if (stringArr.Length >= 1)
                {
                    cardIds_ = new int[stringArr.Length];
                }
                for (int i = 0; i < cardIds_.Length; i++)
                {
                    int intvalue = Convert.ToInt32(stringArr[i]);
                    cardIds_[i] = intvalue;
                }
            }
            return cardIds_;
        }
    }

    /// <summary>
    /// Convert field coordinate system to UI coordinate system (UI axis0,0 is in left bottom coner)
    /// </summary>
    public Vector2 toLineupUIPosition(Rect rect)
    {
        // Centres the field and scales it to the rect. For example, with Width 100 and rect.width
        // 200, x=75 gives (75-50)/100*200 = 50.
        return new Vector2((x - DFCGM.current.field.Width * 0.5f) / DFCGM.current.field.Width * rect.width, (y - DFCGM.current.field.Length * 0.5f) / DFCGM.current.field.Length * rect.height);
    }
    /// <summary>
    /// Convert field coordinate system to UI coordinate system (UI axis0,0 is in left bottom coner)
    /// </summary>
    public Vector2 toUIPosition(Rect rect)
    {
        // Same mapping as toLineupUIPosition. Results are relative to the rect centre.
        return new Vector2((x - DFCGM.current.field.Width * 0.5f) / DFCGM.current.field.Width * rect.width, (y - DFCGM.current.field.Length * 0.5f) / DFCGM.current.field.Length * rect.height);
    }
    /// <summary>
    /// Convert field coordinate system to world coordinate system (game object is in left bottom coner)
    /// </summary>
    public Vector3 to3DPosition()
    {
        // Field y maps to world z, with the field centre at the origin and height 0.
        return new Vector3(x - DFCGM.current.field.Width * 0.5f, 0, y - DFCGM.current.field.Length * 0.5f);
    }
}
