/*
 * Match guide step 20601. Start loads its data and puts the baller's name into the text. A click
 * on the hand position closes the panel and marks 20601 done, and may then open the follow-up
 * skill panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

/// <summary>
/// 长球技能引导
/// </summary>
public class GuideStepChanQiuJiNeng : GuideMatch
{

    private Baller baller_;

    void Start()
    {
        changeDressing();
        loadData(new int[]{ 20601});

        // showName must be called before Start, or the {0} placeholder is left in the text.
        if (baller_ != null)
        {
            context_.text = context_.text.Replace("{0}", baller_.data.name);
        }
    }
    
    protected override IEnumerator OnHandPosClick()
    {

        UIExtend.CCClose(transform, true);
        GM.current.playerClub.closeGuide(20601);

        //长球教学结束，开启新教学
        if (!GM.current.playerClub.needGuide(20602))
        {
            var uipanel = CMM.current.ui.show<GuideStepChanQiuJiNeng2>();
            if (baller_ != null)
            {
                uipanel.showSkillName(baller_.data.skills[0].name); 
            }
        }

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// 设置显示的角色姓名
    /// </summary>
    public void showName(Baller baller)
    {
        baller_ = baller;
    }
}
