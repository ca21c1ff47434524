/*
 * Drives one toggle by index: 0 turns it on, 1 turns it off, and other values change nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAToggleController : MonoBehaviour
{
	[SerializeField] private Toggle toggle_;

	public void reFresh(int index, int id = 0)
	{
		if (!toggle_.isOn)
		{
			if (index == 0)
			{
				toggle_.isOn = true;
			}
		}
		else if (index == 1)
		{
			toggle_.isOn = false;
		}
	}
}
