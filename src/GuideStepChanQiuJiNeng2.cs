/*
 * Second phase of the skill guide. showSkillName writes the skill name in red into the prompt.
 * Update closes the panel once needGuide(20602) is true. It also restores the time scale and calls
 * closeGuide(20602) while the skill button check fails.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 长球技能，第二阶段，长按技能图标展示效果
/// </summary>
public class GuideStepChanQiuJiNeng2 : GuideStepEvents
{
    public Text conetext;//文本框
    void Awake()
    {
    }


    void Update()
    {
        if (GM.current.playerClub.needGuide(20602))
        {
            UIExtend.CCClose(transform, true);

        }

        if (!CoreGameManager.current.joystickButtons.isSkillButtonOK())
        {
            CoreGameManager.current.resetTimeScale();

            GM.current.playerClub.closeGuide(20602);
        }
            
    }

    /// <summary>
    /// 显示技能名称
    /// </summary>
    public void showSkillName(string ballerSkillName)
    {
        conetext.text = "来试试<color=#dd0202>" + ballerSkillName + "</color>的技能效果吧！";
    }
}
