using UnityEngine;


/// <summary>
/// Step info response; after the base copy it marks the current step and stores useMaxNum on the
/// club.
/// </summary>
public class PRIVORATowerStepInfoWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORATowerInfo[] stepArray;
    [PRIVORAAsyncResponse]
    public int[] buffArray;
    [PRIVORAAsyncResponse]
    public PRIVORAFirstClubInfo[] towerStepArray; // 本俱乐部上1，2位
    [PRIVORAAsyncResponse]
    public PRIVORATowerArmorInfo[] armorArray;
    [PRIVORAAsyncResponse]
    public PRIVORATowerUseCard[] useCardArray;
    [PRIVORAAsyncResponse]
    public int useMaxNum = -99;
    public PRIVORATowerStepInfoWrapper()
    {
        route = "game.towerMatchHandler.getStepInfo";
    }

    public override void syncToMemory()
    {
        // When IFix has a patch for this id, the patch runs in place of the body below.
        if (IFix.WrappersManagerImpl.IsPatched(9033))
        {
            IFix.WrappersManagerImpl.GetPatch(9033).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
        this.SetCurrentStep();
        DFCGM.current.PRIVORAPlayerClub.useMaxNum = useMaxNum;
    }

    /// <summary>
    /// 设置当前关卡
    /// 0 未开始
    /// 1 开始未完成
    /// 2 完成
    /// </summary>
    public void SetCurrentStep()
    {
        if (IFix.WrappersManagerImpl.IsPatched(9034))
        {
            IFix.WrappersManagerImpl.GetPatch(9034).__Gen_Wrap_2(this);
            return;
        }
        // The first step with state 0 or 1 gets currentStep = 1; if none is 0 or 1, no step is marked.
        for (int i = 0, n = stepArray.Length; i < n; i++)
        {
            // Per the comment above, state 0 means not started and 1 means started but unfinished,
            // so the first such step is the one being challenged.
            if (stepArray[i].state == 0 || stepArray[i].state == 1)
            {
                stepArray[i].currentStep = 1;
                return;
            }
        }
    }
}
