/*
 * Base guide panel that takes pointer down and up events and does nothing with them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class GuideStepEvents : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
	{
	}

	public void OnPointerUp(PointerEventData eventData)
	{
	}

	/// <summary>
	/// Restarts an active effect by hiding it for one frame. An inactive effect is left alone.
	/// </summary>
	private IEnumerator repeateFX(GameObject fx)
	{
		if (fx.activeSelf == false) {
			yield break;
		}

		fx.SetActive(false);

		yield return new WaitForEndOfFrame();

		fx.SetActive(true);	
	}

}
