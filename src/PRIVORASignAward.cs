/*
 * Holds serialized references to a progress slider and five award items; Start is empty, so
 * nothing here reads or changes them.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASignAward : MonoBehaviour
{
	[SerializeField] private Slider slider_;
	[SerializeField] private PRIVORATask7DayAwardItem awardItem1_;
	[SerializeField] private PRIVORATask7DayAwardItem awardItem2_;
	[SerializeField] private PRIVORATask7DayAwardItem awardItem3_;
	[SerializeField] private PRIVORATask7DayAwardItem awardItem4_;
	[SerializeField] private PRIVORATask7DayAwardItem awardItem5_;

	// Use this for initialization
	private void Start()
	{
	}
}
