using UnityEngine;

/// <summary>
/// Skill effect (孤注一掷) that is spawned outside the player and then follows the transform handed
/// to setParent, without taking on its rotation or scale.
/// </summary>
public class GuZhuYiZhi : MonoBehaviour
{
	private Transform parent_;

	public void setParent(Transform parent)
	{
		parent_ = parent;
	}

	private void LateUpdate()
	{
		if (parent_ != null)
		{
			transform.position = parent_.position;
		}
	}
}
