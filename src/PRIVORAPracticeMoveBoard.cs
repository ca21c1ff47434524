/*
 * Panel that shows the formation sprite for an index, follows the pointer while dragged, and on
 * close re-enables the battle's lineup button before closing itself. loadData must run before a
 * close click, since closeClick uses the stored battle.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PRIVORAPracticeMoveBoard : MonoBehaviour,IBeginDragHandler, IDragHandler, IEndDragHandler
{
	[SerializeField]
	protected Button closeBtn;
	[SerializeField]
	protected Image bgImg;
	RectTransform m_DraggingPlane;

	PRIVORAPracticeBattle PRIVORAPracticeBattle_;

	void Awake()
	{
		closeBtn.onClick.AddListener(closeClick);
		m_DraggingPlane = transform as RectTransform;
	}

	public void loadData(PRIVORAPracticeBattle privoRaPracticeBattle,int index)
    {
		PRIVORAPracticeBattle_ = privoRaPracticeBattle;
		bgImg.sprite = CMM.current.ui.createSprite<PracticeFormation>(index);
	}

	void SetDraggedPosition(PointerEventData data)
	{
		var rt = gameObject.GetComponent<RectTransform>();
		Vector3 globalMousePos;
		// The pointer is mapped onto the panel's own plane; if the mapping fails the panel stays
		// where it is.
		if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_DraggingPlane, data.position, data.pressEventCamera, out globalMousePos))
		{
			rt.position = globalMousePos;
		}

	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		
	}

	public void OnDrag(PointerEventData eventData)
	{
		SetDraggedPosition(eventData);
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		
	}

	private void closeClick()
	{
		PRIVORAPracticeBattle_.SetLineupBtnActive(true);
		transform.PRIVORAClose(true);
	}
}
