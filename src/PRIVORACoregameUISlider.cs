/*
 * Component with a serialized progress text field that calls setProgressValue every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORACoregameUISlider : MonoBehaviour
{
	[SerializeField] protected Text progressValue_;

	void setProgressValue()
	{
		
	}

	void Update()
	{
		setProgressValue();
	}
}
