/*
 * On a button click, closes either the direct parent or, unless closeSelf_ is set, the grandparent
 * when it carries a CCMaskBehaviour. Before closing, OnClick reopens the chat panel in level 4,
 * flags a community payment check for the recharge board while paying, and plays an animation for
 * the honor board.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 绑定点击关闭按钮后行为
/// </summary>
public class CCBoardCloseController : MonoBehaviour
{
	[SerializeField]
	bool closeSelf_ = false; //点击关闭按钮后是否关闭自身

	Button button_;

	[SerializeField]
	bool needShowChat_ = true;

	Transform parent_;

	// Use this for initialization
	void Start ()
	{
		button_ = GetComponent<Button> ();

		parent_ = transform.parent;
		if (!closeSelf_) {
			//只关闭最高级面板
			if (parent_.parent != null && parent_.parent.GetComponent<CCMaskBehaviour> () != null) {
				parent_ = parent_.parent;
			}
		}
		button_.onClick.AddListener (Click);
	}

	protected virtual void Click ()
	{
		OnClick ();
	}

	public void OnClick ()
	{
		//开始的聊天面板
		if (GM.current != null && GM.current.im != null && Application.loadedLevel == 4 && needShowChat_) {
				GM.current.im.showPanel = true;
		} 
		if (parent_.gameObject.name.Equals ("RechargeDiamondBoard(Clone)") && GM.current != null) {
			if (CMM.current.isPaying) {
				Debug.Log ("isCommunityPaymentCheck = true");
				GM.current.isCommunityPaymentCheck = true;
			} 
		}
		if (parent_.gameObject.name.Equals ("HonorBoard(Clone)")) {
			zhujiemian.current.play3DAnimator (6);
		}
		parent_.CCClose();
	}
}

public class CCBoardCloseUseForVoice : CCBoardCloseController
{
    /// <summary>
    /// This override only calls the base, so clicks behave as in the parent class.
    /// </summary>
    protected override void Click()
    {
        base.Click();
    }
}
