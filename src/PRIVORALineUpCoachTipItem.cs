/*
 * Fills one coach slot of the lineup tip and opens the coach detail board on click. A null coach,
 * or one with an id of zero or less, gets a placeholder: quality sprite 103 for the chief slot and
 * 3 otherwise, a black tint, head icon 0, and a localized no-bonus text on every buff line. A real
 * coach restores the white tint and goes through the shared LoadCommon path.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALineUpCoachTipItem : PRIVORACoachCommonItem
{
	public void LoadData(PRIVORACoach coach, PRIVORACoachItemType coachItemType)
	{
		if (IFix.WrappersManagerImpl.IsPatched(9924))
        {
            IFix.WrappersManagerImpl.GetPatch(9924).__Gen_Wrap_540(this, coach, coachItemType);
            return;
        }

        if (coach == null || coach.id <= 0)
        {
            // The empty coach is still stored so that OnIconClick can show a message instead of
            // opening the detail board.
            this.coach_ = coach;

            int coachLevelSpriteName = coachItemType == PRIVORACoachItemType.ChiefCoach ? 103 : 3;
            this.quality_.sprite = CMM.current.ui.createSprite("CoachQuality/", coachLevelSpriteName);

            this.quality_.color = Color.black;
            this.headIcon_.sprite = CMM.current.ui.createSprite("CoachHeadIcon/", 0);

            for (int i = 0, count = this.buffs_.Length; i < count; i++)
            {
                this.buffs_[i].text = DFCI.MatchCodelocalize("无加成");
            }
            return;
        }
        this.quality_.color = Color.white;
        this.LoadCommon(coach, coach.IsRentCoach, true, false);
    }

    public override void OnIconClick()
    {
		#region 改版操作新增方法
		if (IFix.WrappersManagerImpl.IsPatched(9971))
        {
            IFix.WrappersManagerImpl.GetPatch(9971).__Gen_Wrap_2(this);
            return;
        }
        #endregion

		#region 改版操作新增方法
		CMM.current.playSoundEffect("Audio/hitButton");
        #endregion

        if (this.coach_ == null || this.coach_.id <= 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("当前没有教练！"), 1.5f);
            return;
        }

        CMM.current.ui.showPRIVORAScale<PRIVORACoachDetailBoard>("Prefabs/UI/Coach/").LoadData(this.coach_, coach_.IsRentCoach, true, false);
    }
	
	/// <summary>
	/// Runs the base class click handling and skips the override above.
	/// </summary>
	public void BaseOnIconClick()
	{
		base.OnIconClick();
		return;
	}

}
