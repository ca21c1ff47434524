/*
 * Describes the rectangle of pitch a player covers, stored as leftBottom and rightTop corners in x
 * and z, and classifies the player's line (GK, B, M, ST) from its z position. One constructor
 * builds the rectangle from the player's position, the field width and the number of players in
 * that line. The other constructor and setScopeOfBaller copy the corners from the lineup's defense
 * scope row that matches a tactic's aiId and the card position. Z is sign-flipped for
 * right-to-left teams, so the same thresholds serve both sides.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ScopeOfBaller {

	/// <summary>
	/// Line thresholds on the normalised z: below zGK is GK, above zST is ST, between zGK and zD is
	/// B, and everything else, including exactly -35 or -18, is M.
	/// </summary>
	private const float zST=17;
	private const float zD=-18;
	private const float zGK=-35;
	private const float zMF=0;
	/// <summary>
	/// Each line member's half-width is field width / (line count × 1.2).
	/// </summary>
	private const float xDetal=1.2f;
    [SerializeField]
    public int ID;
    [SerializeField]
    public float X1;

    [SerializeField]
    public float Y1;

    [SerializeField]
    public float X2;

    [SerializeField]
    public float Y2;

    [SerializeField]
    public float X3;

    [SerializeField]
    public float Y3;

    [SerializeField]
    public float X4;

    [SerializeField]
    public float Y4;

    [SerializeField]
    public Vector3 leftBottom;

    [SerializeField]
    public Vector3 rightTop;

    [SerializeField]
    public CardPostionMini basePositionType;

    [SerializeField]
    public CardPostion cardPosition;

    

    private DefenseScope defenseScope_;     // 阵型数值超出场地范围占位符



    /// <summary>
    /// Inclusive check on x and z only, with the rectangle shrunk by limit on every side. For
    /// leftBottom (-10,0,-52.5), rightTop (10,0,0) and limit 1, x must lie in [-9, 9] and z in
    /// [-51.5, -1].
    /// </summary>
    public bool Contain(Vector3 pos,float limit=0)
    {
        return pos.x >= leftBottom.x + limit && pos.x <= rightTop.x - limit &&
        pos.z >= leftBottom.z + limit && pos.z <= rightTop.z - limit;
    }

    public ScopeOfBaller(Vector3 pos, Team team)
    {
        float halfFieldWidth = GM.current.field.Width *0.5f;
        float width = GM.current.field.Width;
        float z = pos.z;
		if (DirectionOfAttack.FromRightToLeft == team.directionOfAttack)
        {
            //变成正数
            z *= -1;
        }
		
        // x_half_ mirrors every corner for a right-to-left team, so leftBottom normally lies above
        // rightTop on both axes until TrySwapping reorders them.
        int x_half_ = team.directionOfAttack == DirectionOfAttack.FromLeftToRight ? 1 : -1;
		if (z < zGK)
        {
            // -20.16f权重
            leftBottom = new Vector3(-20.16f * x_half_, 0, -52.5f * x_half_);
            rightTop = new Vector3(20.16f * x_half_, 0, -36 * x_half_);
            basePositionType = CardPostionMini.GK;
        }
        else if (z > zST)
        {
            //前锋
			width /= (team.data.lineup.formation.STCount*xDetal);
            // Example: field width 68 and two strikers give 68 / 2.4 ≈ 28.3, so a striker at x 5
            // covers x -23.3 to 33.3 (clamped to ±34) and z 0 to 52.5.
            leftBottom = new Vector3(Mathf.Clamp(pos.x - width * x_half_, -halfFieldWidth, halfFieldWidth), 0, 0);
			rightTop = new Vector3(Mathf.Clamp(pos.x + width * x_half_, -halfFieldWidth, halfFieldWidth), 0, 52.5f * x_half_);
			basePositionType = CardPostionMini.ST;
        }
        else if (z < zD && z > zGK)
        {
            //后卫
			width /= (team.data.lineup.formation.DCount*xDetal);
			leftBottom = new Vector3(Mathf.Clamp(pos.x - width * x_half_, -halfFieldWidth, halfFieldWidth), 0, -52.5f * x_half_);
			rightTop = new Vector3(Mathf.Clamp(pos.x + width * x_half_, -halfFieldWidth, halfFieldWidth), 0, 0);
			basePositionType = CardPostionMini.B;
        }
        else 
        {
			//中场
			width /= (team.data.lineup.formation.MFCount*xDetal);
			leftBottom = new Vector3(Mathf.Clamp(pos.x  - width * x_half_, -halfFieldWidth, halfFieldWidth), 0, -36 * x_half_);
			rightTop = new Vector3(Mathf.Clamp(pos.x + width * x_half_, -halfFieldWidth, halfFieldWidth), 0, 36 * x_half_);
			basePositionType = CardPostionMini.M;
        }
        // 最右侧球员交换范围坐标
        TrySwapping();
    }

    // 重新设置防守范围
    private void TrySwapping()
    {
        // Swaps only when leftBottom exceeds rightTop on both x and z; a rectangle inverted on one
        // axis alone is left as it is.
        if (leftBottom.x > rightTop.x && leftBottom.z > rightTop.z)
        {
            Vector3 templ = leftBottom;
            leftBottom = rightTop;
            rightTop = templ;
        }
    }

    public ScopeOfBaller(Vector3 pos, FormationPosInfo format, Team team,string name)
    {
        DefenseScope[] ds = team.data.lineup.defenseScopes;
        float z = pos.z;
        float half = 1.0f;
        if (DirectionOfAttack.FromRightToLeft == team.directionOfAttack)
        {
            //变成正数
            z *= -1;
            half = -1;
        }

        // Takes the first defense scope row whose aiId matches the defend tactic and whose card
        // position matches this slot; if none matches, the corners and coordinates keep their
        // defaults.
        int aiid = CCEntityFactory.create<Tactics>(team.data.lineup.tacticsDefendId).aiId;
        for (int i =0,j= ds.Length;i < j;i++)  
        {
            if(aiid == ds[i].aiId && ds[i].cardPosition == format.cardPosition)
            {
                defenseScope_ = ds[i];
                // half is -1 for a right-to-left team, so the table's corners are mirrored through
                // the origin.
                X1 = defenseScope_.X1 * half;
                Y1 = defenseScope_.Y1 * half;
                X2 = defenseScope_.X2 * half;
                Y2 = defenseScope_.Y2 * half;
                X3 = defenseScope_.X3 * half;
                Y3 = defenseScope_.Y3 * half;
                X4 = defenseScope_.X4 * half;
                Y4 = defenseScope_.Y4 * half;
                leftBottom = new Vector3(X1, 0, Y1);
                rightTop = new Vector3(X4, 0, Y4);
                // After mirroring, corner 4 takes the leftBottom role and corner 1 the rightTop
                // role.
                if (DirectionOfAttack.FromRightToLeft == team.directionOfAttack)
                {
                    leftBottom = new Vector3(X4,0,Y4);
                    rightTop = new Vector3(X1, 0, Y1);
                }                
                cardPosition = defenseScope_.cardPosition;
                break;
            }
        }

        // Uses the same line thresholds as the position-based constructor, and leaves the corners
        // taken from the table as they are.
        if (z < zGK)
        {
            basePositionType = CardPostionMini.GK;
        }
        else if (z > zST)
        {
            basePositionType = CardPostionMini.ST;
        }
        else if (z < zD && z > zGK)
        {
            basePositionType = CardPostionMini.B;
        }
        else
        {
            basePositionType = CardPostionMini.M;
        }
    }

    public void setScopeOfBaller(Vector3 initPos, FormationPosInfo format, Team team, string name, SysDiskData sysDiskData)
    {
        DefenseScope[] ds = team.data.lineup.defenseScopes;
        float z = initPos.z;
        float half = 1.0f;
        if (DirectionOfAttack.FromRightToLeft == team.directionOfAttack)
        {
            //变成正数
            z *= -1;
            half = -1;
        }

        int aiid = CCEntityFactory.create<Tactics>(team.data.lineup.tacticsDefendId).aiId;
        // The value read from the defend tactic is overwritten, so only table rows with aiId 9 can
        // match here.
        aiid = 9;   //always set to tiebuqu
        for (int i = 0, j = ds.Length; i < j; i++)
        {
            if (aiid == ds[i].aiId && ds[i].cardPosition == format.cardPosition)
            {
                defenseScope_ = ds[i];
                X1 = defenseScope_.X1 * half;
                Y1 = defenseScope_.Y1 * half;
                X2 = defenseScope_.X2 * half;
                Y2 = defenseScope_.Y2 * half;
                X3 = defenseScope_.X3 * half;
                Y3 = defenseScope_.Y3 * half;
                X4 = defenseScope_.X4 * half;
                Y4 = defenseScope_.Y4 * half;
                leftBottom = new Vector3(X1, 0, Y1);
                rightTop = new Vector3(X4, 0, Y4);
                if (DirectionOfAttack.FromRightToLeft == team.directionOfAttack)
                {
                    leftBottom = new Vector3(X4, 0, Y4);
                    rightTop = new Vector3(X1, 0, Y1);
                }
                cardPosition = defenseScope_.cardPosition;
                break;
            }
        }

        if (z < zGK)
        {
            basePositionType = CardPostionMini.GK;
        }
        else if (z > zST)
        {
            basePositionType = CardPostionMini.ST;
        }
        else if (z < zD && z > zGK)
        {
            basePositionType = CardPostionMini.B;
        }
        else
        {
            basePositionType = CardPostionMini.M;
        }
    }
}
