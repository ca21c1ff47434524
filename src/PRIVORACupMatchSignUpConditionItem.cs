/*
 * Shows one sign-up condition's text and turns it red when qualified is 0; other values leave the
 * colour unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

/***********
 * 成为青训赛参赛选手的条件item
 * **********/
public class PRIVORACupMatchSignUpConditionItem : MonoBehaviour {
	[SerializeField]
	protected Text content;

	public void loadData(string content, int qualified) {
		this.content.text = content;

		if (qualified == 0) {
			this.content.color = Color.red;
		}
	}
}
