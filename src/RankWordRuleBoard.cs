/*
 * Shows the ranking rule text from RuleMemo 23 and lists every WorldRank table row as a
 * RankWordRuleTableItem, adding one row per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankWordRuleBoard : CCMaskBehaviour
{
	[SerializeField]
	RectTransform ruleconter_;
	[SerializeField]
	Text ruleTxt;

	void Start()
	{
		var ruleMemo=CCEntityFactory.create<RuleMemo>(23);
		ruleTxt.text = ruleMemo.memo;
		StartCoroutine (RuleTableInfo ());
	}

	IEnumerator RuleTableInfo()
	{
		WorldRank[] data = CCEntityFactory.createBySource<WorldRank>("Data/Tables/WorldRank");
		for (int i = 0,count = data.Length; i < count; i++) {
			CMM.current.ui.show<RankWordRuleTableItem> (ruleconter_).load (data [i]);
			// Yields after each row, so the list fills over several frames.
			yield return new WaitForEndOfFrame ();
		}
	}
}
