using UnityEngine;

/// <summary>
/// 启动时登记到比赛管理器，后创建的实例会覆盖先前的。
/// </summary>
public class PRIVORAOffsideLineJinQu : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
        PRIVORACoreGameManager.current.offsideLineJinQu = this;
    }
}
