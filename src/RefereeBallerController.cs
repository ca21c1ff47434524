/*
 * Referee controller that installs the referee's AI components and model, then moves the referee
 * in physics steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RefereeBallerController : BallerController
{
    protected override void creatAIs()
    {
        List<AI<Baller>> aiList_ = new List<AI<Baller>>();

        aiList_.Add(gameObject.AddComponent<RefereeBallerAI>());
        aiList_.Add(gameObject.AddComponent<RefereeGoalAI>());
        aiList_.Add(gameObject.AddComponent<RefereeInGoalAreaAI>());
        aiList_.Add(gameObject.AddComponent<FoulAI>());
        aiList_.Add(gameObject.AddComponent<BallerAppearanceAI>());
        aiList_.Add(gameObject.AddComponent<RefereeGoalAndCornerAI>());
        aiArray = aiList_.ToArray();
        // 按OrderId 排序,后续的AI优先执行,覆盖掉没用的动作
        Array.Sort(aiArray, new AIOrderComparer<Baller>());

        // Model path passed to the GM's referee model swap.
        string modelid = "_GameResources/Characters/head/01";
        (GM.current as GM).changeModelReferee(this.gameObject, modelid);
    }

    private void FixedUpdate()
    {
        // In the runasclient PvP state, the referee is not ticked locally at all.
        if (GM.current.playerClub.pvpState == "runasclient") return;
        // Colliders are enabled only while the referee is in camera range; movement is ticked
        // either way.
        if (baller.isInCameraRange())
        {
            baller.setColliderEnabledByCamera(true);
        }
        else
        {
            baller.setColliderEnabledByCamera(false);
        }
        baller.TickMoveTo();
    }
}
