/*
 * A scroll item showing one society icon's jersey sprite and name, with a frame scaled and
 * coloured by whether it is centred.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuideClubClothItem : EnhanceItem {

	[SerializeField] private Sprite [] bgSprite;
	[SerializeField] private Image bgImage;
	[SerializeField] private Image frame;
	[SerializeField] private Image jersey;
	[SerializeField] private Text name;
	[SerializeField] private Image logo;

	private void Awake () {
		// The frame stays hidden until loadData fills the item.
		frame.gameObject.SetActive (false);
	}

	public void loadData (PRIVORASocietyIcon societyIcon_ , System.Action<DragPosition> DragCallBack, bool isSelected = false) {
		jersey.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>(societyIcon_.secretaryClothId);
		name.text = societyIcon_.name;
		Init ();
		frame.gameObject.SetActive (true);
	}

	public override void UpdateScrollViewItems(float xValue, float yValue, float scaleValue, bool isSeleted){
		base.UpdateScrollViewItems(xValue,yValue,scaleValue,isSeleted);
		 Vector3 _temp = Vector3.one;
		if (!isSeleted) {
			// Items that are not selected squash the frame and logo to 80% height, giving a scale
			// of (1, 0.8, 1).
			_temp.y *= 0.8f;
		}
		frame.transform.localScale = _temp;
		logo.transform.localScale = _temp;
	}

	public override void SetSelectColor(bool isCenter)
	{
		if (isCenter) {
			// bgSprite needs at least two entries: index 1 for the centred item, index 0
			// otherwise.
			bgImage.sprite = bgSprite [1];
			frame.color = Color.white;
		} else {
			bgImage.sprite = bgSprite [0];
			frame.color = Color.black;
		}
	}

}
