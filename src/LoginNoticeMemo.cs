/*
 * Shows one Notice's title and memo in two labels; loadData dereferences the notice directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginNoticeMemo : CCMaskBehaviour {

	[SerializeField]
	protected Text titleText_;
	
	[SerializeField]
	protected Text memoText_;

	public void loadData(Notice notice)
	{
		titleText_.text = notice.title;
		memoText_.text = notice.memo;
    }
}
