/*
 * Skill button with a scale pulse on click. A click sets clicked, which stays true until show is
 * called again. setInteractable dims the renderer to half alpha without blocking clicks, and
 * switchColor has an empty body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI; 

public class PRIVORAPerformSkill : PRIVORAButtonAppearFX, IDFCShowHide {
	public RectTransform rectTrans;
	private CanvasRenderer buttonRenderder_;
	/// <summary>
	/// Set by SyncClick and cleared only in show.
	/// </summary>
	public bool clicked;
    protected override void Awake()
    {
        base.Awake();
		rectTrans = transform as RectTransform;
		buttonRenderder_ = GetComponent<CanvasRenderer>();
    }


    public void switchColor(int idx)
    {
    }

	public void setInteractable(bool enable){
		float alpha = enable ? 1 : 0.5f;
		buttonRenderder_.SetAlpha (alpha);
	}

    protected override IEnumerator SyncClick()
    {
		clicked = true;
		transform.runActions(
			new CCScaleTo(1.1f , 0.1f),
			new CCScaleTo (1f, 0.05f)
		);
		yield return new WaitForFixedUpdate();
    }

	public void show(){
		clicked = false;
		gameObject.SetActive (true);
	}

	public void hide(){
		gameObject.SetActive (false);
	}
}
