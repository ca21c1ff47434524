/*
 * Shows one daily answer-task entry. load fills the background, the progress text, the title and a
 * preview of a reward from a GetAnswerWrapper. The button opens an AnswerBoard or a
 * LanternRiddlesBoard under the parent TaskBoard. answerType_ is set only by load, and Start and
 * click both branch on it, so before load has run they see the enum's default value. For the
 * Normal type, Start can also show fx_ and send guide id 2001 to the server.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using IFix.Core;
using GFDataCenter;
public class AnswerDailyItem : MonoBehaviour {
	[SerializeField]
	protected Button gotoBtn_;
	[SerializeField]
	protected Text text_;
	[SerializeField]
	private GameObject fx_;
	[SerializeField]
	protected Text title_;
	[SerializeField]
	protected string[] titles_;
	[SerializeField]
	protected NoBgRewardItem item_;
	[SerializeField]
	protected RectTransform contert_;
	[SerializeField]
	protected Image bg_;
	[SerializeField]
	protected Sprite[] bgs_;
	private AnswerType answerType_;

	private void Start() {
		// If a patch is registered under this id, it runs in place of the method body and the body
		// is skipped.
		if(IFix.WrappersManagerImpl.IsPatched(35340)){IFix.WrappersManagerImpl.GetPatch(35340).__Gen_Wrap_2(this);return;}
		this.gotoBtn_.onClick.AddListener(new UnityEngine.Events.UnityAction(this.click));
		// Only the Normal type gets the effect and the guide sync.
		if (this.answerType_ != AnswerType.Normal) {
			return;
		}
		// When guide 2001 is not needed and fx_ is assigned, the effect is shown and the same id
		// 2001 is synced by updateToServerRoutine.
		if (!GM.current.playerClub.needGuide(2001) && this.fx_ != null) {
			this.fx_.gameObject.SetActive(true);
			base.StartCoroutine(this.updateToServer());
		}

	}

	private void click() {
		if(IFix.WrappersManagerImpl.IsPatched(35341)){IFix.WrappersManagerImpl.GetPatch(35341).__Gen_Wrap_2(this);return;}
		CMM.current.playSoundEffect("Audio/hitButton");
		// GetComponentInParent searches this object and its ancestors, so this item must sit under
		// a TaskBoard, or reading its transform throws.
		TaskBoard componentInParent = base.GetComponentInParent<TaskBoard>();
		AnswerBoard answerBoard;
		if (this.answerType_ == AnswerType.Normal) {
			answerBoard = CMM.current.ui.show<AnswerBoard>(componentInParent.transform);
		}
		else {
			// LanternRiddlesBoard derives from AnswerBoard, so either board fits the same variable
			// and load dispatches to the override.
			answerBoard = CMM.current.ui.show<LanternRiddlesBoard>(componentInParent.transform);
		}
		answerBoard.load(this.answerType_);
	}

	public void load(GetAnswerWrapper getAnswerWrapper, AnswerType answerType) {
		if(IFix.WrappersManagerImpl.IsPatched(33454)){IFix.WrappersManagerImpl.GetPatch(33454).__Gen_Wrap_1367(this,getAnswerWrapper,answerType);return;}
		this.answerType_ = answerType;
		// bgs_ is indexed by the type's value minus one: type 1 uses bgs_[0] and type 2 uses
		// bgs_[1], while a value of 0 would index -1 and throw.
		this.bg_.sprite = this.bgs_[(int)this.answerType_ - 1];
		// Progress reads total/totalNum, for example 3/5.
		this.text_.text = string.Format("{0}/{1}", getAnswerWrapper.total, getAnswerWrapper.totalNum);
		if (answerType == AnswerType.Normal) {
			this.title_.text = this.titles_[0];
		}
		else {
			this.title_.text = this.titles_[1];
		}
		// Old preview children are cleared before the empty check, so an empty or missing group
		// leaves contert_ empty.
		this.contert_.CCRemoveAllChildren();
		if (getAnswerWrapper.itemGroup == null || getAnswerWrapper.itemGroup.groupItems == null || getAnswerWrapper.itemGroup.groupItems.Length == 0) {
			return;
		}
		// Only the last group item is previewed: with 3 items that is groupItems[2].
		int itemCount = getAnswerWrapper.itemGroup.groupItems.Length;
		this.item_.SetClick(false);
		this.item_.loadData(getAnswerWrapper.itemGroup.groupItems[itemCount - 1], false);
		NoBgRewardItem noBgRewardItem = CMM.current.ui.show<NoBgRewardItem>(this.contert_);
		noBgRewardItem.SetClick(false);
		noBgRewardItem.loadData(getAnswerWrapper.itemGroup.groupItems[itemCount - 1], true);
		// The spawned copy shows the amount as a range from 0 up to the item's number, so number
		// 10 gives " X 0~10", and its number is scaled by 1.4 in x and y.
		noBgRewardItem.ShowSpecialNum(" X 0~" + getAnswerWrapper.itemGroup.groupItems[itemCount - 1].number);
		noBgRewardItem.changeNumScale(new Vector3(1.4f, 1.4f, 1f));
	}

	private IEnumerator updateToServer() {
		if(IFix.WrappersManagerImpl.IsPatched(35342)){return IFix.WrappersManagerImpl.GetPatch(35342).__Gen_Wrap_11(this);}
		return this.updateToServerRoutine();
	}

	/// <summary>
	/// Sends guide id 2001 as a string, and writes the result to memory only when the sync reports
	/// no server error.
	/// </summary>
	private IEnumerator updateToServerRoutine() {
		GuideNotForceWrapper guideWrapper = new GuideNotForceWrapper();
		guideWrapper.guideIds = 2001.ToString();
		yield return base.StartCoroutine(guideWrapper.sync());
		if (guideWrapper.hasServerError) {
			yield break;
		}
		guideWrapper.syncToMemory();
		yield return new WaitForEndOfFrame();
		yield break;
	}

}
