/*
 * Server-filled state of one tower stage, plus currentStep, a local marker excluded by
 * PRIVORAIgnore; the int fields default to -99 and currentStep to 0.
 */
using UnityEngine;

public class PRIVORATowerInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int tableStepId = -99; // 关卡id
    /// <summary>
    /// Set locally by PRIVORATowerStepInfoWrapper.SetCurrentStep.
    /// </summary>
    [PRIVORAIgnore]
    public int currentStep = 0; // 当前挑战的关卡
    [PRIVORAAsyncResponse]
    public int state = -99; // 状态
    [PRIVORAAsyncResponse]
    public int buffSwitch = -99; // 是否开启切换buff功能
    [PRIVORAAsyncResponse]
    public int buffSwitchState = -99; // 切换功能使用状态
    [PRIVORAAsyncResponse]
    public int[] selectBuffArray;
    [PRIVORAAsyncResponse]
    public int ball = -99; // 球数
    [PRIVORAAsyncResponse]
    public int score = -99; //得分
    [PRIVORAAsyncResponse]
    public int selectBuffId = -99; //选择buff(大关卡剧情)
}
