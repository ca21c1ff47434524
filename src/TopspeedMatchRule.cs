/*
 * Looks up the rule memo entity for the given rule type and shows its memo text in the attached
 * Text.
 */
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;



public class TopspeedMatchRule : CCMaskBehaviour
{
	[SerializeField]
	protected Text contentText_;

	private void Start()
	{
	}

	public void loadData(RuleType ruleType)
	{
		RuleMemo ruleMemo = CCEntityFactory.create<RuleMemo>((int)ruleType);
		this.contentText_.text = ruleMemo.memo;
	}
}
