/*
 * Snaps a horizontal ScrollRect in whole steps of 120 units. When a drag ends, it converts the
 * horizontal drag distance into a number of items, adds that to a stored index, and sets the
 * scrollbar from the index. A sound plays for each item width dragged.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NewScroll : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IEndDragHandler, IDragHandler
{
	private void Awake()
	{
		this.rect = base.transform.GetComponent<ScrollRect>();
	}
	
	public void OnBeginDrag(PointerEventData eventData)
	{
		this.pressPos = eventData.position;
		soundPos = eventData.position;
	}
	
	public void OnDrag(PointerEventData eventData)
	{
		// The sound fires each time the pointer has moved more than one item width horizontally
		// since the last sound.
		if(Mathf.Abs(eventData.position.x - soundPos.x) > itemWidth) {
			soundPos = eventData.position;
			CMM.current.playSoundEffect ("Audio/huadong");
		}
	}
	
	public void OnEndDrag(PointerEventData eventData)
	{
		this.releasePos = eventData.position;
		this.distance = Mathf.Abs(this.releasePos.x - this.pressPos.x);
		float tmpI = this.distance / this.itemWidth;
		// Rounds to the nearest item, with an exact half rounding down. For example, 190 units is
		// 1.58 items with remainder 70 > 60, so it becomes 2; 170 units has remainder 50 and
		// floors to 1.
		if (this.distance % this.itemWidth > this.itemWidth / 2f)
		{
			tmpI += 1f;
		}
		tmpI = Mathf.Floor(tmpI);
		// Dragging right moves the index back, so the step is negated.
		if (this.releasePos.x - this.pressPos.x > 0f)
		{
			tmpI = -tmpI;
		}
		float rectHight = base.GetComponent<RectTransform>().rect.width;
		this.setCurrentSrollValue((int)tmpI, rectHight);
	}

	public void setCurrentSrollValue(int tmpI, float hight)
	{
		float scrollValue = 0f;
		float itemWidth = 120;
		float spacing = 0;
		int childCount = this.rect.content.childCount;
		// tmpI is relative: it moves the stored index rather than replacing it.
		this.currentIndex += tmpI;
		float viewSize = hight;
		float contentSize = childCount * itemWidth + spacing * (childCount - 1);
		float offset = this.currentIndex * (itemWidth + spacing);
		if (contentSize < viewSize)
		{
			scrollValue = 1f;
		}
		else
		{
			// For example, 10 children and a view of 360 give content 1200; index 3 gives offset
			// 360 and value 360/840, about 0.43.
			scrollValue = offset / (contentSize - viewSize);
		}
		this.f_scrollValue_ = scrollValue;
		this.scrollbar.value = this.f_scrollValue_;
		// Clamps the stored index to the range 0 to maxIndex after the scrollbar is set. With the
		// figures above, maxIndex is floor(840/120) = 7.
		float maxIndex = Mathf.Floor((contentSize - hight) / itemWidth);
		if (this.currentIndex > maxIndex)
		{
			this.currentIndex = maxIndex;
		}
		if (this.currentIndex < 0f)
		{
			this.currentIndex = 0f;
		}
	}

	public Scrollbar scrollbar;

	private ScrollRect rect;

	private Vector3 pressPos;

	private Vector3 releasePos;
	private Vector3 soundPos;
	private float distance;
	private float itemWidth = 120f;


	private float f_scrollValue_;
	
	private float currentIndex;
}
