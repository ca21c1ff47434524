/*
 * Skill guide 115: when needGuide(115) is true it reports a guide task label and closes, and
 * whenever the skill button check fails it resets the time scale and closes guide 115.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideStep1_15 : GuideStepEvents
{
    public Text conetext;

    void Awake()
    {
    }
    void Update()
    {
        if (GM.current.playerClub.needGuide(115))
        {
            GM.current.SendGuideTaskId("完成第二次新手引导施放技能");
            UIExtend.CCClose(transform, true);
        }
        if (!CoreGameManager.current.joystickButtons.isSkillButtonOK())
        {
            CoreGameManager.current.resetTimeScale();
            GM.current.playerClub.closeGuide(115);
        }
    }

    public void showSkillName(string ballerSkillName)
    {
        // Shows the skill name inside an orange rich-text color tag.
        conetext.text = "来试试<color=#ff9912>" + ballerSkillName + "</color>的技能效果吧！";
    }
}
