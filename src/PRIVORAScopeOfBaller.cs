/*
 * Holds a player's zone as a rectangle from leftBottom to rightTop on the XZ plane, plus a coarse
 * line (GK, B, M or ST) chosen from formation Z. One constructor derives the box from position,
 * field width and how many players share the line. The other constructor and setScopeOfBaller copy
 * corners from the lineup's defense-scope table. Right-to-left teams have Z negated so the same
 * thresholds apply.
 */
using UnityEngine;
using System;

[Serializable]
public class PRIVORAScopeOfBaller {
	[SerializeField]
	public int ID;
	[SerializeField]
	public float X1,Y1,X2,Y2,X3,Y3,X4,Y4;
	[SerializeField]
	public Vector3 leftBottom;
	[SerializeField]
	public Vector3 rightTop;
	[SerializeField]
	public PRIVORACardPostionMini basePositionType;
	[SerializeField]
	public PRIVORACardPostion cardPosition;

	/// <summary>
	/// Thresholds on Z as seen by the attacking team: below −35 is GK, above 17 is ST, strictly
	/// between −35 and −18 is B, and everything else, including exactly −35 and −18, is M.
	/// </summary>
	private const float zST = 17f;
	private const float zD = -18f;
	private const float zGK = -35f;
	private const float zMF = 0;
	private const float xDetal = 1.2f;

	private PRIVORADefenseScope defenseScope_;

	public PRIVORAScopeOfBaller(Vector3 pos,PRIVORATeam team){
		//默认框，左下、右上坐标如下
		//左右边界
		float xWidth = DFCGM.current.field.Width * 0.5f;
		float xMax = DFCGM.current.field.Width;
		float formationV = pos.z;
		//反方向攻防均把z坐标变为负值
		if (team.directionOfAttack == PRIVORADirectionOfAttack.FromRightToLeft) {
			formationV = -formationV;
		}

		float doaDir = team.directionOfAttack == PRIVORADirectionOfAttack.FromLeftToRight ? 1f : -1f;

		if (formationV < zGK) {
			//門將
			leftBottom = new Vector3(-20.16f * doaDir,0,-52.5f * doaDir);
			rightTop = new Vector3(20.16f * doaDir,0,-36f * doaDir);
			//设置新的成员的框索引
			basePositionType = PRIVORACardPostionMini.GK;
		} else if (formationV > zST) {
			//前锋
			xMax = xMax / (team.data.lineup.formation.STCount * xDetal);
			leftBottom = new Vector3(Mathf.Clamp( (pos.x - xMax*doaDir), -xWidth, xWidth ) ,0, 0);
			rightTop = new Vector3(Mathf.Clamp( (pos.x + xMax*doaDir), -xWidth, xWidth ),0,52.5f * doaDir);
			//设置新的成员的框索引
			basePositionType = PRIVORACardPostionMini.ST;
		} else if (formationV < zD && formationV > zGK) {
			//后卫
			xMax = xMax / (team.data.lineup.formation.DCount * xDetal);
			leftBottom = new Vector3(Mathf.Clamp( (pos.x - xMax*doaDir), -xWidth, xWidth ) ,0,-52.5f * doaDir);
			rightTop = new Vector3(Mathf.Clamp( (pos.x + xMax*doaDir), -xWidth ,xWidth ),0,0);
			//设置新的成员的框索引
			basePositionType = PRIVORACardPostionMini.B;
		} else {
			//中场
			xMax = xMax / (team.data.lineup.formation.MFCount * xDetal);
			leftBottom = new Vector3(Mathf.Clamp( (pos.x - xMax*doaDir), -xWidth, xWidth ) ,0,-36f * doaDir);
			rightTop = new Vector3(Mathf.Clamp( (pos.x + xMax*doaDir), -xWidth, xWidth ),0,36f * doaDir);
			//设置新的成员的框索引
			basePositionType = PRIVORACardPostionMini.M;
		}

		TrySwapping();
	}

	private void TrySwapping(){
		// Swaps only when both axes are reversed, as every right-to-left box built above is,
		// unless clamping makes its two x values equal.
		if (leftBottom.x > rightTop.x && leftBottom.z > rightTop.z) {
			Vector3 temp = leftBottom;
			leftBottom = rightTop;
			rightTop = temp;
		}
	}

	public PRIVORAScopeOfBaller(Vector3 pos,PRIVORAFormationPosInfo format,PRIVORATeam team,string name){
		PRIVORADefenseScope[] defenseScopes = team.data.lineup.defenseScopes;
		float formationV = pos.z;
		float doaDir = 1f;
		if (team.directionOfAttack == PRIVORADirectionOfAttack.FromRightToLeft) {
			formationV = -formationV;
			doaDir = -1f;
		}

		int aiID = PRIVORAEntityFactory.create<PRIVORATactics> (52).aiId;

		// The first row whose aiId and card position both match wins. With no match, the corners,
		// box and cardPosition keep their current values, while basePositionType is still set.
		for (int i = 0, iMax = defenseScopes.Length; i < iMax; i++) {
			if (aiID == defenseScopes [i].aiId && defenseScopes [i].cardPosition == format.cardPosition) {
				defenseScope_ = defenseScopes [i];

				X1 = defenseScope_.X1 * doaDir;
				Y1 = defenseScope_.Y1 * doaDir;
				X2 = defenseScope_.X2 * doaDir;
				Y2 = defenseScope_.Y2 * doaDir;
				X3 = defenseScope_.X3 * doaDir;
				Y3 = defenseScope_.Y3 * doaDir;
				X4 = defenseScope_.X4 * doaDir;
				Y4 = defenseScope_.Y4 * doaDir;

				leftBottom = new Vector3 (X1, 0, Y1);
				rightTop = new Vector3 (X4, 0, Y4);

				// Negating flips corner order, so for right-to-left the fourth corner becomes
				// leftBottom: X1 −10, Y1 −30, X4 10, Y4 0 give a box from (−10, 0) to (10, 30).
				if (team.directionOfAttack == PRIVORADirectionOfAttack.FromRightToLeft) {
					leftBottom = new Vector3 (X4, 0, Y4);
					rightTop = new Vector3 (X1, 0, Y1);
				}
				cardPosition = defenseScope_.cardPosition;
				break;
			}
		}

		if (formationV < zGK) {
			basePositionType = PRIVORACardPostionMini.GK;
		} else if (formationV > zST) {
			basePositionType = PRIVORACardPostionMini.ST;
		} else if (formationV < zD && formationV > zGK) {
			basePositionType = PRIVORACardPostionMini.B;
		} else {
			basePositionType = PRIVORACardPostionMini.M;
		}
	}

	/// <summary>
	/// Same lookup as the table constructor but on an existing instance, so a failed match leaves
	/// the previous box in place.
	/// </summary>
	public void setScopeOfBaller(Vector3 initPos,PRIVORAFormationPosInfo format,PRIVORATeam team,string name,PRIVORASysDiskData sysDiskData){
		PRIVORADefenseScope[] defenseScopes = team.data.lineup.defenseScopes;
		float formationV = initPos.z;

		float doaDir = 1f;
		if (team.directionOfAttack == PRIVORADirectionOfAttack.FromRightToLeft) {
			formationV = -formationV;
			doaDir = -1f;
		}

		int aiID = PRIVORAEntityFactory.create<PRIVORATactics>(52).aiId;
		// The table match uses aiId 9, the value assigned after the factory lookup.
		aiID = 9;

		for(int i = 0, iMax = defenseScopes.Length; i < iMax; i++){
			if (aiID == defenseScopes [i].aiId && defenseScopes [i].cardPosition == format.cardPosition) {
				defenseScope_ = defenseScopes [i];
				X1 = defenseScope_.X1 * doaDir;
				Y1 = defenseScope_.Y1 * doaDir;
				X2 = defenseScope_.X2 * doaDir;
				Y2 = defenseScope_.Y2 * doaDir;
				X3 = defenseScope_.X3 * doaDir;
				Y3 = defenseScope_.Y3 * doaDir;
				X4 = defenseScope_.X4 * doaDir;
				Y4 = defenseScope_.Y4 * doaDir;

				leftBottom = new Vector3 (X1, 0, Y1);
				rightTop = new Vector3 (X4, 0, Y4);

				if (team.directionOfAttack == PRIVORADirectionOfAttack.FromRightToLeft) {
					leftBottom = new Vector3 (X4, 0, Y4);
					rightTop = new Vector3 (X1, 0, Y1);
				}
				cardPosition = defenseScope_.cardPosition;
				break;
			}
		}

		if (formationV < zGK) {
			basePositionType = PRIVORACardPostionMini.GK;
		} else if (formationV > zST) {
			basePositionType = PRIVORACardPostionMini.ST;
		} else if (formationV < zD && formationV > zGK) {
			basePositionType = PRIVORACardPostionMini.B;
		} else {
			basePositionType = PRIVORACardPostionMini.M;
		}
	}

	/// <summary>
	/// limit shrinks the box on every side: x from −10 to 10 with limit 2 accepts −8 to 8, and a
	/// negative limit enlarges it. Edges count as inside.
	/// </summary>
	public bool Contain(Vector3 pos,float limit=0){
		return pos.x >= leftBottom.x + limit && pos.x <= rightTop.x - limit && pos.z >= leftBottom.z + limit && pos.z <= rightTop.z - limit;
	}
}
