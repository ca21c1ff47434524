/*
 * Base slot for a lineup item: it shows a quality frame and an item icon, and a click opens an
 * item details popup attached to the lineup board. loadPRIVORAData supplies the board, card tip
 * and rank flag that are forwarded to the popup. loadData binds the item group and sprites, and
 * loadNullData clears the group so that clicks do nothing. loadData, click and OnTipClick are
 * virtual for subclasses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALineupItemBase : MonoBehaviour {

	[SerializeField]
	protected Image qualityAvatar_;
	[SerializeField]
	protected Image itemAvatar_;
	[SerializeField]
	protected Button itemButton_;

	/// <summary>
	/// Popup opened by this slot; it is destroyed before the next one is created.
	/// </summary>
	protected PRIVORAItemsDetailsPop tip_;

	protected string nameTxt = "";

	private PRIVORALineupItem itemGroup_;

	private PRIVORALineupBoard privoRaLineupBoard_;

    private PRIVORALineupCardTip privoRaLineupCardTip_;

    /// <summary>
    /// 用于排行阵容查看时，不能穿戴
    /// </summary>
    private bool isRankLineup_ = false;

    private void Awake()
	{
		// The button is optional; without it, the slot never opens a popup by itself.
		if (itemButton_ != null) {
			itemButton_.onClick.AddListener(click);
		}
	}

    public PRIVORALineupBoard getLineunBoard()
    {
        return privoRaLineupBoard_;
    }

    public void loadPRIVORAData(PRIVORALineupBoard privoRaLineupBoard, PRIVORALineupCardTip privoRaLineupCardTip = null, bool isRankLineup = false)
    {
        privoRaLineupBoard_ = privoRaLineupBoard;
        privoRaLineupCardTip_ = privoRaLineupCardTip;
        isRankLineup_ = isRankLineup;
    }

    /// <summary>
    /// Only sets the flag; it reaches the popup on the next click through loadPRIVORAData.
    /// </summary>
    public void setRankLineup()
    {
        isRankLineup_ = true;
    }

	public virtual void loadData(PRIVORALineupItem itemGroup)
	{
		itemGroup_ = itemGroup;
		PRIVORAClassType itemType = itemGroup.itemType;
		int itemId = itemGroup.itemId;
		// The entity is used without a null check, so the type and id must resolve to a PRIVORAItem.
		var item = PRIVORAEntityFactory.create(itemType, itemId) as PRIVORAItem;
		qualityAvatar_.gameObject.SetActive (true);
		// The frame sprite comes from the NewItemColor class keyed by the item's quality id; the
		// icon comes from the item's own type and resource id.
		qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
		itemAvatar_.sprite = CMM.current.ui.createSprite(itemType, item.resId);
		nameTxt = item.name;
	}

	public void loadNullData() 
	{
		itemGroup_ = null;
	}

	protected virtual void click()
	{
		// OnTipClick has no yield that waits, so the popup is built within this call.
		StartCoroutine (OnTipClick());
		CMM.current.playSoundEffect("Audio/hitButton");
	}

    public void setBtnActive()
    {
        itemButton_.interactable = false;
    }

    protected virtual IEnumerator OnTipClick()
	{
		if (itemGroup_ == null)
		{
			yield break;
		}

		// DestroyImmediate removes the old popup at once, so it is gone before the replacement is
		// shown in the same frame.
		if (tip_ != null) {
			GameObject.DestroyImmediate (tip_.gameObject);
			tip_ = null;
		}

        // When the club does not qualify, two specific item ids open nothing. Any other item first
        // clears every child of uiStay.
        if (!DFCGM.current.PRIVORAPlayerClub.isQualify())
        {
            if (itemGroup_.itemId == 50001 || itemGroup_.itemId == 40006)
			{
				yield break;
			}
            UIDFCExtend.PRIVORARemoveAllChildren(CMM.current.uiStay.transform);            
        }

        // The guide flag is cleared whenever a popup is about to open.
        DFCGM.current.PRIVORAPlayerClub.isShowGuide806 = false;
        // Needs loadPRIVORAData to have been called first, since the board transform is used here.
        tip_ = CMM.current.ui.showPRIVORAScale<PRIVORAItemsDetailsPop>("Prefabs/UI/Lineup/", privoRaLineupBoard_.transform);
		tip_.loadPRIVORAData (privoRaLineupBoard_, privoRaLineupCardTip_, isRankLineup_);
		tip_.loadData(itemGroup_);
	}
}
