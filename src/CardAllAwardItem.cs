/*
 * One reward slot: shows a cost count, an icon and one of three visual states, and on click opens
 * either a claim dialog or an info tip. CardAllAward drives it through setCount, state and the
 * public image and text fields.
 */
using IFix;
using UnityEngine;
using UnityEngine.UI;

public class CardAllAwardItem : MonoBehaviour
{

	[SerializeField]
	private GameObject notGot_;

	[SerializeField]
	private GameObject fx_;

	[SerializeField]
	private GameObject gotText_;

	[SerializeField]
	public Image img_;

	[SerializeField]
	public Image qualityImg_;

	[SerializeField]
	public Image debrisImg_;

	[SerializeField]
	private Text starText_;

	[SerializeField]
	public Text gotCardText_;

	/// <summary>
	/// Starts at 0, so calling setCount(0) before any other value leaves starText_ untouched.
	/// </summary>
	private int count_;

	public void setCount(int count)
	{
		if (IFix.WrappersManagerImpl.IsPatched(24507))
		{
			IFix.WrappersManagerImpl.GetPatch(24507).__Gen_Wrap_16(this, count);
			return;
		}
		if (this.count_ != count)
		{
			this.count_ = count;
			this.starText_.text = count.ToString();
		}
	}

	/// <summary>
	/// Gotten slots ignore clicks. CanGet opens the claim dialog for itemGroup and teskId, running
	/// its loading coroutine on this slot. Any other state shows a tip for the group's first item.
	/// </summary>
	public void tryGetAward(ItemGroup itemGroup, int teskId)
	{
		if (IFix.WrappersManagerImpl.IsPatched(24962))
		{
			IFix.WrappersManagerImpl.GetPatch(24962).__Gen_Wrap_46(this, itemGroup, teskId);
			return;
		}
		if (this.state_ == CardAllAwardState.Gotten)
		{
			return;
		}
		bool isCanGot = this.state_ == CardAllAwardState.CanGet;
		CMM.current.playSoundEffect("Audio/hitButton");
		if (isCanGot)
		{
			CardAllAwardConfirm confirm = CMM.current.ui.show<CardAllAwardConfirm>();
			base.StartCoroutine(confirm.loadData(itemGroup, teskId));
			return;
		}
		CommonTip commonTip = CMM.current.ui.show<CommonTip>();
		commonTip.loadData(itemGroup.firstGroupItem.type, itemGroup.firstGroupItem.id);
	}

	public CardAllAwardState state
	{
		get
		{
			if (IFix.WrappersManagerImpl.IsPatched(24984))
			{
				return IFix.WrappersManagerImpl.GetPatch(24984).__Gen_Wrap_1222(this);
			}
			return this.state_;
		}
		set
		{
			if (IFix.WrappersManagerImpl.IsPatched(24508))
			{
				IFix.WrappersManagerImpl.GetPatch(24508).__Gen_Wrap_1209(this, value);
				return;
			}
			// Setting the current state again does nothing. Because state_ starts as Undefined,
			// setting Undefined first does not redraw.
			if (this.state_ == value)
			{
				return;
			}
			this.state_ = value;
			CardAllAwardState cardAllAwardState = this.state_;
			// Undefined shows the locked overlay without the effect.
			if (cardAllAwardState == CardAllAwardState.Undefined)
			{
				this.notGot_.gameObject.SetActive(true);
				this.fx_.gameObject.SetActive(false);
				this.gotText_.gameObject.SetActive(false);
				this.img_.color = Color.black;
				this.img_.color = new Color(1f, 1f, 1f, 1f);
				this.img_.gameObject.SetActive(true);
				this.gotCardText_.gameObject.SetActive(false);
				return;
			}
			if (cardAllAwardState == CardAllAwardState.CanGet)
			{
				this.notGot_.gameObject.SetActive(true);
				this.fx_.gameObject.SetActive(true);
				this.gotText_.gameObject.SetActive(false);
				this.img_.color = Color.white;
				this.img_.gameObject.SetActive(true);
				this.gotCardText_.gameObject.SetActive(false);
				return;
			}
			// Any other state, such as Gotten, hides the locked overlay and the effect, shows the
			// got label and darkens the icon.
			this.notGot_.gameObject.SetActive(false);
			this.fx_.gameObject.SetActive(false);
			this.gotText_.gameObject.SetActive(true);
			this.img_.gameObject.SetActive(true);
			this.img_.color = Color.black;
			this.gotCardText_.gameObject.SetActive(false);
		}
	}

	private CardAllAwardState state_ = CardAllAwardState.Undefined;
}
