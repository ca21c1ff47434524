/*
 * Reuses AnswerBoard for lantern riddles. load hides the parent of item_, takes its questions from
 * LanternRiddles entities and draws a random index order before calling getAnswerNew.
 */
using UnityEngine;
using IFix.Core;
public class LanternRiddlesBoard : AnswerBoard {
	public override void load(AnswerType answerType) {
		if(IFix.WrappersManagerImpl.IsPatched(35358)){IFix.WrappersManagerImpl.GetPatch(35358).__Gen_Wrap_1395(this,answerType);return;}
		this.item_.transform.parent.gameObject.SetActive(false);
		this.answerType_ = answerType;
		LanternRiddlesBoard lanternRiddlesBoard = this;
		Answer[] answers_ = CCEntityFactory.createBySource<LanternRiddles>();
		lanternRiddlesBoard.answers_ = answers_;
		this.arrIndex = base.GetIndexRandomNum(this.answers_.Length);
		this.getAnswerNew();
	}

    /// <summary>
    /// Calls the base AnswerBoard.load, skipping the override above.
    /// </summary>
    public void LanternRiddlesBoardload(AnswerType P0) {
       base.load(P0);
    }

}
