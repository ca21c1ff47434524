/*
 * Registers this component on CoreGameManager.current when it starts.
 */
using UnityEngine;
using IFix.Core;

public class OffsideLineJinQu : MonoBehaviour
{
	private void Start ()
	{
		CoreGameManager.current.offsideLineJinQu = this;
	}
}
