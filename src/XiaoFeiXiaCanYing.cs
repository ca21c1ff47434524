using UnityEngine;

/// <summary>
/// Afterimage of the 小飞侠 skill: like CanYing, but each still copy fades out by itself
/// (XiaoFeiXiaFadeInOut) over its life cycle.
/// </summary>
public class XiaoFeiXiaCanYing : MonoBehaviour
{
	private const float INTERVAL = 0.1f;

	private float timer_;

	private void Update()
	{
		timer_ += Time.deltaTime;
		if (timer_ < INTERVAL)
		{
			return;
		}
		timer_ = 0f;
		foreach (SkinnedMeshRenderer skinned in GetComponentsInChildren<SkinnedMeshRenderer>())
		{
			CanYing.createGhost(skinned).AddComponent<XiaoFeiXiaFadeInOut>();
		}
	}
}
