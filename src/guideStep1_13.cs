/*
 * Skill guide 113: each frame it closes when needGuide(113) is true and, as a separate check,
 * resets the time scale and closes guide 113 whenever the skill button check fails.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideStep1_13 : GuideStepEvents
{
    public Text conetext;

    void Awake()
    {
    }
    void Update () 
    {
        if (GM.current.playerClub.needGuide(113))
        {
            UIExtend.CCClose(transform, true);
        }
        if (!CoreGameManager.current.joystickButtons.isSkillButtonOK())
        {
            CoreGameManager.current.resetTimeScale();
            GM.current.playerClub.closeGuide(113);
        }
	}

    public void showSkillName(string ballerSkillName)
    {
        // Wraps the skill name in a red rich-text color tag.
        conetext.text = "球员都拥有自己的专属技能，来试试<color=#dd0202>" + ballerSkillName + "</color>的技能效果吧！";
    }
}
