/*
 * Skill-setting guide panel. Update closes it on the first frame needGuide(2501) returns true.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 技能设置引导
/// </summary>
public class GuideStepSkillSetting : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        if (GM.current.playerClub.needGuide(2501))
        {
            UIExtend.CCClose(transform, true);

        }
            
    }
}
