/*
 * Runs a skill that has no body of its own: it spends energy, shows an effect and adds skill
 * points to the user's team at once. For team A it also flies a UI icon from the baller's head to
 * the team point icon, and updates the point display only when that flight ends. The point amount
 * is the baller's skillPoint raised by addPointSpeedPer percent and floored. For example, 10 with
 * 25 percent gives 12.5, which floors to 12.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORAAddOurTeamSkillPointAI : PRIVORASingleMatchNoramlAI
{
    public PRIVORAAddOurTeamSkillPointAI()
    {
        level = 200;
        ratio = 0.1118f;
        type = DFCAIType.Initiative;
        priority = DFCAIPriority.HighesetHigher;
        noBody = true;
    }
    /// <summary>
    /// Plays the skill sound named by the baller's first skill, then ends after one frame.
    /// </summary>
    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        string soundEffectId = currentBaller.data.skills[0].soundEffectId;
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId);
        yield return new WaitForEndOfFrame();
    }
    public override void executeWithoutBody(PRIVORABaller currentBaller)
    {
        // Energy is a percentage of max HP: hpMaxValue 1000 with energyAddPer 5 gives 50.
        float energy = currentBaller.hpMaxValue * currentBaller.data.energyAddPer / 100f;
        currentBaller.consumeEnergy(energy, true);
        GameObject effect = PRIVORACoreGameManager.current.showSkillEffect(DFCGM.current.transform, 2191);
        if (effect)
        {
            effect.transform.position = currentBaller.transform.position;
            // Parents the effect to the baller through its GuZhuYiZhi component, after first
            // placing it on the baller.
            effect.gameObject.GetComponent<GuZhuYiZhi>().setParent(currentBaller.transform);
        }
        // The flying UI icon is shown only for team A; team B still receives the points below.
        if (currentBaller.team == PRIVORACoreGameManager.current.teamA)
        {
            GameObject uiEffect = PRIVORACoreGameManager.current.showSkillEffect(CMM.current.ui.transform, 2192);
            if (uiEffect)
            {
                playBloodFly(currentBaller, uiEffect);
            }
        }
        int addPoint = Mathf.FloorToInt(currentBaller.data.skillPoint * (1f + currentBaller.data.addPointSpeedPer / 100f));
        // Points are credited here straight away, while the team A display catches up about one
        // second later in fly.
        currentBaller.team.addTeamPoint(addPoint);
    }
    private void playBloodFly(PRIVORABaller currentBaller, GameObject iconEffect)
    {
        base.StartCoroutine(fly(currentBaller, iconEffect));
    }
    private IEnumerator fly(PRIVORABaller currentBaller, GameObject iconEffect)
    {
        // The icon starts 0.55 units above the head, converted to canvas coordinates.
        Vector3 canvasPos = PRIVORACoreGameManager.current.convertToCanvasPosition(currentBaller.headTranform.position + Vector3.up * 0.55f);
        if (!currentBaller.isInCameraRange())
        {
            // When the baller is off camera, the start point is clamped to 40 px inside the
            // horizontal edges and 20 px inside the vertical range, which this code tests on the z
            // component.
            if (canvasPos.x > Screen.width - 40)
            {
                canvasPos.x = Screen.width - 40;
            }
            else if (canvasPos.x < 40f)
            {
                canvasPos.x = 40f;
            }
            if (canvasPos.z > Screen.height - 20)
            {
                canvasPos.z = Screen.height - 20;
            }
            else if (canvasPos.z < 20f)
            {
                canvasPos.z = 20f;
            }
        }
        PRIVORAGamePoint gamePoint = PRIVORACoreGameManager.current.gamePoint;
        Vector3 woldPosFromScreen = CMM.current.ui.getWoldPosFromScreen(canvasPos, (RectTransform)iconEffect.transform);
        iconEffect.transform.position = woldPosFromScreen;
        RectTransform rectTransform = iconEffect.transform as RectTransform;
        RectTransform iconTran = gamePoint.getIconTran();
        float duration = 1f;
        Vector3 offset = iconTran.transform.position - rectTransform.transform.position;
        Vector3 position = rectTransform.transform.position;
        // Moves the icon linearly from its captured start toward the point icon, with the fraction
        // i/duration, over about one second of CMM frame time. It stops early if the icon has been
        // destroyed.
        for (float i = 0f; i <= duration; i += CMM.current.deltaTime)
        {
            if (rectTransform == null)
            {
                break;
            }
            rectTransform.transform.position = position + i / duration * offset;
            yield return mms;
        }
        // Recomputes the same floored amount credited in executeWithoutBody so that the display
        // matches it.
        int pointNumber = Mathf.FloorToInt(currentBaller.data.skillPoint * (1f + currentBaller.data.addPointSpeedPer / 100f));
        gamePoint.setIsUseSkill(true);
        gamePoint.setPlayNumber(Mathf.Abs(pointNumber));
    }
}
