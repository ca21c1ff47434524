/*
 * Extension methods fold a CardPostion into one of four CardPostionMini groups. They also give
 * each group a Unity Color and a matching hex string for UI text. CardPostionMiniFactor holds only
 * static readonly data: four 4-element float arrays and three Vector3 arrays whose points all have
 * y = 0.
 */
using UnityEngine;

public static class CardPositionExtend
{
    public static CardPostionMini mini(this CardPostion cp)
    {
        // GK is tested before the numeric ranges. Any other value below 5 maps to B, 5 to 9 to M,
        // and 10 or above to ST; for example, 7 gives M.
        if (cp == CardPostion.GK)
            return CardPostionMini.GK;
        if ((int)cp < 5)
            return CardPostionMini.B;
        if ((int)cp < 10)
            return CardPostionMini.M;
        return CardPostionMini.ST;
    }
}

public static class CardPostionMiniExtend
{
    public static Color color(this CardPostionMini cp)
    {
        if (cp == CardPostionMini.ST)
        {
            return new Color(1.0f, 0, 0);
        }
        else if (cp == CardPostionMini.M)
        {
            return new Color(0, 1.0f, 0);
        }
        else if (cp == CardPostionMini.B)
        {
            return new Color(0, 0.5f, 1.0f);
        }
        // Every other group, GK included, is yellow. uiColor's hex strings match these colors,
        // with B's 0.5 green written as 7f.
        return new Color(1.0f, 1.0f, 0);
    }

    public static string uiColor(this CardPostionMini cp)
    {
        if (cp == CardPostionMini.ST)
        {
            return "#ff0000";
        }
        else if (cp == CardPostionMini.M)
        {
            return "#00ff00";
        }
        else if (cp == CardPostionMini.B)
        {
            return "#007fff";
        }
        return "#ffff00";
    }
}

public sealed class CardPostionMiniFactor
{
    /// <summary>
    /// 战意效果增益web数值
    /// </summary>
    public static readonly float[] FreeAttack = new float[] { 13, 25, 27, 0 };
    /// <summary>
    /// 战意效果弱化web数值
    /// </summary>
    public static readonly float[] FreeDefence = new float[] { -25, -25, -20, -1.5f };
    /// <summary>
    /// 守门员战意 防守下场
    /// </summary>
    public static readonly float[] OnKeeperDefence = new float[] { -20, -15, 0, -1.5f };
    /// <summary>
    /// 守门员战意 进攻上场
    /// </summary>
    public static readonly float[] OnKeeperAttack = new float[] { 0, -10, 0, 0 };

    public static readonly Vector3[] CornerAttack = new Vector3[] {
            new Vector3(-3.01f, 0, 44.42f),
            new Vector3(2.84f, 0, 43.5f),
            new Vector3(0.24f, 0, 42.19f)
        };

    public static readonly Vector3[] CornerAttack2 = new Vector3[] {
        new Vector3(0, 0, -50), new Vector3(11.31f, 0, -5.35f),
        new Vector3(-8.47f, 0, -3.74f), new Vector3(10.13f, 0, 26.79f),
        new Vector3(-3.21f, 0, 27.16f), new Vector3(16.55f, 0, 37.05f),
        new Vector3(-5.76f, 0, 42.53f), };

    public static readonly Vector3[] CornerDefence2 = new Vector3[] {
        new Vector3(-2.16f, 0, 50.84f), new Vector3(3.91f, 0, 51.93f),
        new Vector3(-8.63f, 0, 45.49f), new Vector3(-22.42f, 0, 46.38f),
        new Vector3(4.49f, 0, 34.13f), new Vector3(-8.18f, 0, 35.78f),
        new Vector3(5.36f, 0, 11.84f), new Vector3(-5.97f, 0, 10.29f), };
}
