/*
 * Shows one WorldRank row's name and score; for ids above 26 the first two characters of the name
 * are dropped.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankWordRuleTableItem : CCMaskBehaviour
{
	[SerializeField]
	protected Text name;

	[SerializeField]
	protected Text number;


	public void load(WorldRank world)
	{
		name.text = world.name;
		if (world.id > 26) {
			name.text = name.text.Substring(2,name.text.Length-2);
		}
		number.text = world.score.ToString ();
	}

}
