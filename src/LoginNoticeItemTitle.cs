/*
 * Text item whose loadData sets its title label to the given string and nothing else.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginNoticeItemTitle : CCMaskBehaviour {

	[SerializeField]
	protected Text titleText_;

    [SerializeField]
    protected LayoutElement layoutElement_;

	private Notice notice_;
	
	public void loadData(string data)
	{
		titleText_.text = data;
	}
}
