/*
 * Text item; loadData replaces its label text with the given string.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewStrategyContentItem : CCMaskBehaviour {

	[SerializeField]
	protected Text contentText_;
	
	public void loadData(string data)
	{
		contentText_.text = data;
	}
}
