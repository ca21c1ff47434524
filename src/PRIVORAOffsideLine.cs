using UnityEngine;

/// <summary>
/// 把自己登记为当前比赛的越位线，后创建的实例会覆盖先前的。
/// </summary>
public class PRIVORAOffsideLine : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
        PRIVORACoreGameManager.current.offsideLine = this;
    }
}
