/// <summary>
/// AI的执行状态. Waiting is the default, so a new AI starts in it; NotSet names the same state (an
/// AI that is judged afresh each tick, as again once a run has ended: AllOver goes back to Waiting).
/// </summary>
public enum AIExecuteState {
    // 等待执行
    Waiting = 0,
    // 未设置
    NotSet = Waiting,
    // 准备展示动作
    ReadyForDisplay,
    // 准备执行
    ReadyForExecuting,
    // 执行中
    Executing,
    // 全部结束
    AllOver,
}
