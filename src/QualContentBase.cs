/*
 * Base for quality-settings panels: reLoad only activates the panel, and subclasses fill their
 * controllers and inputFields by position from QualitySetData.
 */
using UnityEngine;
using UnityEngine.UI;


public class QualContentBase : MonoBehaviour {

	[SerializeField] protected ToggleGroupController[] controllers;

	[SerializeField] protected InputField[] inputFields;

	public virtual void reLoad(QualitySetData qualitySetData){
		this.gameObject.SetActive (true);
	}

	public virtual void deFault(QualitySetData qualitySetData){
	}
}
