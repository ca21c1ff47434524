/// <summary>
/// AI的执行状态. NotSet is the default, so a new AI starts in it.
/// </summary>
public enum AIExecuteState {
    // 未设置
    NotSet = 0,
    // 等待执行
    Waiting,
    // 准备展示动作
    ReadyForDisplay,
    // 准备执行
    ReadyForExecuting,
    // 执行中
    Executing,
    // 全部结束
    AllOver,
}
