using UnityEngine;

/// <summary>
/// 把自己登记为当前比赛的下传中路提示，后创建的实例会覆盖先前的。
/// </summary>
public class PRIVORADownPassCenterTiShi : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        PRIVORACoreGameManager.current.downPassCenterTiShi = this;
    }
}
