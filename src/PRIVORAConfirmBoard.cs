/*
 * Confirmation panel: the caller sets the message and tip text and assigns OnConfirm and OnCancel.
 * The button runs OnConfirm and then closes the panel. OnCancelClick runs OnCancel and then
 * closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;


public class PRIVORAConfirmBoard : MonoBehaviour
{
	[SerializeField]
	protected Text text_;

	[SerializeField]
	protected Button button_;

	public System.Action OnConfirm;
	public System.Action OnCancel;

	[SerializeField]
	protected Text Tip_;
	void Start()
	{
		button_.onClick.AddListener(() => Click());
	}

	protected void Click()
	{
		this.StartCoroutine(SyncClick());
	}

	protected IEnumerator SyncClick()
	{
		OnClick();
		UIDFCExtend.PRIVORAClose(transform, true);

		yield return new WaitForEndOfFrame();
	}

	public void setText(string msg)
	{
		text_.text = msg;
	}

	public void setTip(string tip)
	{
		Tip_.text = tip;
	}

	/// <summary>
	/// This flag is set only while OnConfirm runs, so a nested call to OnClick from inside
	/// OnConfirm returns without invoking it a second time.
	/// </summary>
	private bool b_liClicked = false;
	protected void OnClick()
	{
		if (b_liClicked)
		{
			return;
		}
		b_liClicked = true;
		if (OnConfirm != null)
		{
			OnConfirm();
		}
		b_liClicked = false;
	}

	public void OnCancelClick()
	{
		if (OnCancel != null)
		{
			OnCancel();
		}
		UIDFCExtend.PRIVORAClose(transform, true);
	}
}
