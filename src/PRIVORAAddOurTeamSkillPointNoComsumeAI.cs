/*
 * A body-less initiative skill: execute only plays the first skill's sound, while
 * executeWithoutBody shows effect 2191 on the baller and adds a scaled skill-point bonus to its
 * team. playBloodFly starts fly, which slides an icon from above the baller's head to the
 * game-point icon over one second and then passes the same bonus to the game-point display.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PRIVORAAddOurTeamSkillPointNoComsumeAI : PRIVORASingleMatchNoramlAI
{
    #region Constructors

    public PRIVORAAddOurTeamSkillPointNoComsumeAI()
    {
        level = 200;
        ratio = 0.11181f;
        type = DFCAIType.Initiative;
        priority = DFCAIPriority.HighesetHigher;
        noBody = true;
    }
    #endregion


    #region Methods

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        // Only the first entry of the baller's skills list is read, so that list must not be
        // empty.
        string soundEffectId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId);
        yield return new WaitForEndOfFrame();
        yield break;
    }

    public override void executeWithoutBody(PRIVORABaller currentBaller)
    {
        // The effect is created under DFCGM's transform, then moved to the baller and reparented
        // through its GuZhuYiZhi component; if no effect comes back, the points are still granted.
        GameObject effect = PRIVORACoreGameManager.current.showSkillEffect(DFCGM.current.transform, 2191);
        if (effect)
        {
            effect.transform.position = currentBaller.transform.position;
             effect.gameObject.GetComponent<GuZhuYiZhi>().setParent(currentBaller.transform);
        }
        // The bonus is a percentage increase: skillPoint 10 with addPointSpeedPer 25 gives 10 *
        // 1.25 = 12.5, floored to 12.
        int point = Mathf.FloorToInt(currentBaller.data.skillPoint * (1f + currentBaller.data.addPointSpeedPer / 100f));
        currentBaller.team.addTeamPoint(point);
    }

    private void playBloodFly(PRIVORABaller currentBaller, GameObject iconEffect)
    {
        base.StartCoroutine(fly(currentBaller, iconEffect));
    }
    private IEnumerator fly(PRIVORABaller currentBaller, GameObject iconEffect)
    {
        Vector3 screenPos = PRIVORACoreGameManager.current.convertToCanvasPosition(currentBaller.headTranform.position + (Vector3.up * 0.55f));
        // The start point is clamped only when the baller is off camera: 40 inside the left and
        // right screen edges, and 20 inside the bounds checked on z.
        if (!currentBaller.isInCameraRange())
        {
            if (screenPos.x > (float)Screen.width - 40)
            {
                screenPos.x = (float)Screen.width - 40;
            }
            else if (screenPos.x < 40)
            {
                screenPos.x = 40;
            }
            if (screenPos.z > (float)Screen.height - 20)
            {
                screenPos.z = (float)Screen.height - 20;
            }
            else if (screenPos.z < 20)
            {
                screenPos.z = 20;
            }
        }
        PRIVORAGamePoint gp = PRIVORACoreGameManager.current.gamePoint;
        Vector3 worldPos = CMM.current.ui.getWoldPosFromScreen(screenPos, iconEffect.transform as RectTransform);
        iconEffect.transform.position = worldPos;
        var rectTransform = iconEffect.transform as RectTransform;
        var target = gp.getIconTran();
        float t = 1f;
        var target2 = target.transform.position - rectTransform.transform.position;
        var origin = rectTransform.transform.position;
        float timer = 0f;
        // This is a linear move over t = 1 second, driven by CMM's deltaTime; at timer 0.5 the
        // icon is halfway from origin to the game-point icon.
        while (timer <= t)
        {
            rectTransform.transform.position = origin + (((timer / t) * target2));
            yield return mms;
            timer = timer + CMM.current.deltaTime;
        }
        int point = Mathf.FloorToInt(currentBaller.data.skillPoint * (1f + currentBaller.data.addPointSpeedPer / 100f));
        gp.setIsUseSkill(true);
        gp.setPlayNumber(Mathf.Abs(point));
        yield break;
    }
    #endregion
}
