/*
 * Text item showing one string; the pact boards fill it with decrypted agreement text.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginNoticeItemMemo : CCMaskBehaviour {

	[SerializeField]
	protected Text titleText_;
	
    [SerializeField]
    protected LayoutElement layoutElement_;

	public void loadData(string data)
	{
		titleText_.text = data;
	}
}
