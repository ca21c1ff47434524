/*
 * Sets the draw order of this object to order. In UI mode it makes sure a Canvas exists and turns
 * on overrideSorting, so order becomes that canvas's own sortingOrder. When isGraphic is set it
 * also adds a GraphicRaycaster so the canvas can receive pointer raycasts. Otherwise it sets
 * sortingOrder on each active Renderer on this object and its children. Start applies the
 * inspector value, and SetUI stores a new order and applies it the same way.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDepth : MonoBehaviour
{
	private void Start()
	{
		if (this.isUI)
		{
			Canvas canvas = base.GetComponent<Canvas>();
			if (canvas == null)
			{
				canvas = base.gameObject.AddComponent<Canvas>();
			}
			canvas.overrideSorting = true;
			canvas.sortingOrder = this.order;
			if (this.isGraphic)
			{
				if (base.GetComponent<GraphicRaycaster>() == null)
				{
					base.gameObject.AddComponent<GraphicRaycaster>();
				}
			}
		}
		else
		{
			Renderer[] componentsInChildren = base.GetComponentsInChildren<Renderer>();
			foreach (Renderer renderer in componentsInChildren)
			{
				renderer.sortingOrder = this.order;
			}
		}
	}

	public void SetUI(int order1)
	{
		this.order = order1;
		if (this.isUI)
		{
			Canvas canvas = base.GetComponent<Canvas>();
			if (canvas == null)
			{
				canvas = base.gameObject.AddComponent<Canvas>();
			}
			canvas.overrideSorting = true;
			canvas.sortingOrder = this.order;
			if (this.isGraphic)
			{
				if (base.GetComponent<GraphicRaycaster>() == null)
				{
					base.gameObject.AddComponent<GraphicRaycaster>();
				}
			}
		}
		else
		{
			Renderer[] componentsInChildren = base.GetComponentsInChildren<Renderer>();
			foreach (Renderer renderer in componentsInChildren)
			{
				renderer.sortingOrder = this.order;
			}
		}
	}

	public int order;

	public bool isUI = true;

	public bool isGraphic;
}
