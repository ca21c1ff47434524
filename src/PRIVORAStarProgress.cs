/*
 * Shows a count as star images: setting value colors that many images white and the rest black,
 * e.g. 3 of 5 gives three white. Children's images are used when none are assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAStarProgress : MonoBehaviour {

	#region 组件引用
	[SerializeField]
	private Image[] imgs_ ;
	#endregion

	private int value_;

	private void Awake ()
	{
		if(imgs_.Length == 0)
			imgs_ = GetComponentsInChildren<Image>();
	}

	public int value
	{
		get
		{
			return value_;
		}
		set
		{ 
			value_ = value;
			if(imgs_ != null)
			{
				for(int i = 0; i < imgs_.Length; i++)
				{
					imgs_[i].color = i < value_ ? Color.white : Color.black;
				}
			}
		}
	}
}
