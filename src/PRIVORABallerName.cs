/*
 * Drives a player's in-match nameplate: the name, a star tier icon chosen from an ability score, a
 * per-team health bar with a yellow overlay for extra health, a yellow-card marker, a state-buff
 * sprite, skill and book cooldown fills, armor item icons and a goalkeeper tip. setBallerStar
 * stores the player in baller, and the check and refresh methods read it from there, so it has to
 * be called first. Several check methods show or hide an icon only when its state changes, so they
 * can be called often. setCutBloodAnimation is a coroutine guarded by busy, which Awake and
 * OnEnable reset.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORABallerName : MonoBehaviour
{
    /// <summary>
    /// Stays -1 until a book icon is first built, then holds the id of the shown book item so
    /// checkBookSkillCD can tell when it changes.
    /// </summary>
    int bookId = -1;

	/// <summary>
	/// True while setCutBloodAnimation is running, which blocks a second run; OnEnable clears it
	/// because disabling the object stops the coroutine before its last line runs.
	/// </summary>
	public bool busy;

	/// <summary>
	/// Holds the parent's RectTransform, not this object's; the as-cast leaves it null if the
	/// parent has a plain Transform.
	/// </summary>
	public RectTransform rectTrans
	{
		get;
		private set;
	}

	[SerializeField]
	private Image teamASlide_;

	[SerializeField]
	private Image teamASlideYellow_;

	[SerializeField]
	private Image teamBSlide_;

	[SerializeField]
	private Image teamBSlideYellow_;

	[SerializeField]
	private RectTransform teamAMask_;

	[SerializeField]
	private RectTransform teamBMask_;

	[SerializeField]
	private Text nameText_;

	[SerializeField]
	private Text starNameText_;

	[SerializeField]
	private Image purpleStar_;

	[SerializeField]
	private Image yellowStar_;

	[SerializeField]
	private Image diamondStar_;

	[SerializeField]
	private Image godStar_;

	public Image yellowCard_;

	public Image skillbg_;

	public Image skillprogress_;

	public GameObject tips_;

	public Text tipsText_;

	public Image stateBuffImage_;

	private float maskInitWidth_;

	/// <summary>
	/// Starts as the team A mask's Image; setCutBloodAnimation swaps in the mask of the player's
	/// own team before it animates.
	/// </summary>
	private Image maskImage_;

	[HideInInspector]
	public PRIVORABaller baller;

	public Image[] armorBgImg;

	public Image[] armorImg;

	public Image bookbgImg_;

	public Image bookImg_;

	public Image bookskillBgImgprogress_;

	public Image bookskillprogress_;

	/// <summary>
	/// The item id last drawn in each armor slot, indexed like armorBgImg; checkArmorSkill
	/// allocates it on its first call.
	/// </summary>
	private int[] lastArmorIds;

	private void Awake()
	{
		// The parent must exist when Awake runs, or reading transform.parent.transform throws.
		rectTrans = base.transform.parent.transform as RectTransform;
		maskInitWidth_ = teamAMask_.rect.width;
		maskImage_ = teamAMask_.gameObject.GetComponent<Image>();
		busy = false;
	}

	/// <summary>
	/// Stores the player and picks one of five displays from half-open ability ranges whose limits
	/// come from the ability config entity with id 1. For example, with level3 = 80 and level4 =
	/// 85, an ability of 84 shows the purple star. Anything below level3 shows the plain name and
	/// no star, and anything at level6 or above shows the god star, with no upper limit.
	/// </summary>
	public void setBallerStar(PRIVORABaller baller)
	{
		int ability = baller.data.FIFAAbility;
		this.baller = baller;
		PRIVORACardFIFAAbility abilityLevels = PRIVORAEntityFactory.create<PRIVORACardFIFAAbility>(1);
		if (ability >= abilityLevels.level3 && ability < abilityLevels.level4)
		{
			starNameText_.gameObject.SetActive(value: true);
			nameText_.gameObject.SetActive(value: false);
			yellowStar_.gameObject.SetActive(value: false);
			purpleStar_.gameObject.SetActive(value: true);
			diamondStar_.gameObject.SetActive(value: false);
			godStar_.gameObject.SetActive(value: false);
		}
		else if (ability >= abilityLevels.level4 && ability < abilityLevels.level5)
		{
			starNameText_.gameObject.SetActive(value: true);
			nameText_.gameObject.SetActive(value: false);
			yellowStar_.gameObject.SetActive(value: true);
			purpleStar_.gameObject.SetActive(value: false);
			diamondStar_.gameObject.SetActive(value: false);
			godStar_.gameObject.SetActive(value: false);
		}
		else if (ability >= abilityLevels.level5 && ability < abilityLevels.level6)
		{
			starNameText_.gameObject.SetActive(value: true);
			nameText_.gameObject.SetActive(value: false);
			yellowStar_.gameObject.SetActive(value: false);
			purpleStar_.gameObject.SetActive(value: false);
			diamondStar_.gameObject.SetActive(value: true);
			godStar_.gameObject.SetActive(value: false);
		}
		else if (ability >= abilityLevels.level6)
		{
			starNameText_.gameObject.SetActive(value: true);
			nameText_.gameObject.SetActive(value: false);
			yellowStar_.gameObject.SetActive(value: false);
			purpleStar_.gameObject.SetActive(value: false);
			diamondStar_.gameObject.SetActive(value: false);
			godStar_.gameObject.SetActive(value: true);
		}
		else
		{
			starNameText_.gameObject.SetActive(value: false);
			nameText_.gameObject.SetActive(value: true);
			yellowStar_.gameObject.SetActive(value: false);
			purpleStar_.gameObject.SetActive(value: false);
			diamondStar_.gameObject.SetActive(value: false);
			godStar_.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Writes both name texts, because setBallerStar decides which of the two is visible.
	/// </summary>
	public void setNameText(string name, bool isTeamA)
	{
		starNameText_.text = name;
		nameText_.text = name;
		if (isTeamA)
		{
			teamASlide_.gameObject.SetActive(value: true);
			teamBSlide_.gameObject.SetActive(value: false);
		}
		else
		{
			teamASlide_.gameObject.SetActive(value: false);
			teamBSlide_.gameObject.SetActive(value: true);
		}
	}

	/// <summary>
	/// value is health as a fraction of maximum. Above 1, when the player has an extra health pool,
	/// the yellow bar shows the surplus as a share of that pool and the main bar keeps its last
	/// fill. For example, with max 100, extra 50 and health 120, value is 1.2 and the yellow fill
	/// is 20 / 50 = 0.4.
	/// </summary>
	public void setSlideValue(PRIVORABaller baller, float value, bool isTeamA)
	{
		if (isTeamA)
		{
			teamASlide_.gameObject.SetActive(value: true);
			teamBSlide_.gameObject.SetActive(value: false);
			if (value > 1f && baller.hpExtValue > 0f)
			{
				teamASlideYellow_.gameObject.SetActive(value: true);
				float extraHp = baller.hpValue - baller.hpMaxValue;
				float extraHpMax = baller.hpExtValue;
				teamASlideYellow_.fillAmount = extraHp / extraHpMax;
			}
			else
			{
				teamASlideYellow_.gameObject.SetActive(value: false);
				teamASlide_.fillAmount = value;
			}
		}
		else
		{
			teamASlide_.gameObject.SetActive(value: false);
			teamBSlide_.gameObject.SetActive(value: true);
			if (value > 1f && baller.hpExtValue > 0f)
			{
				teamBSlideYellow_.gameObject.SetActive(value: true);
				float extraHp = baller.hpValue - baller.hpMaxValue;
				float extraHpMax = baller.hpExtValue;
				teamBSlideYellow_.fillAmount = extraHp / extraHpMax;
			}
			else
			{
				teamBSlideYellow_.gameObject.SetActive(value: false);
				teamBSlide_.fillAmount = value;
			}
		}
	}

	/// <summary>
	/// Acts only when the shown state differs from the team's yellow-card state. On each
	/// hidden-to-shown change, a card state above 1 moves the icon 13.11 units left from where it
	/// is.
	/// </summary>
	public void checkYellowCard()
	{
		if (baller.team.isHasYellowCard(baller))
		{
			if (yellowCard_ != null && !yellowCard_.gameObject.activeSelf)
			{
				yellowCard_.gameObject.SetActive(value: true);
				if (baller.data.PRIVORACardState > 1)
				{
					yellowCard_.gameObject.transform.localPosition += new Vector3(-13.11f, 0f, 0f);
				}
			}
		}
		else if (yellowCard_ != null && yellowCard_.gameObject.activeSelf)
		{
			yellowCard_.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// For either team, card states of zero or below map to sprite 0, and positive states are
	/// passed on as the sprite id.
	/// </summary>
	public void setStateBuff()
	{
		if (!(baller != null) || !(stateBuffImage_ != null))
		{
			return;
		}
		if (baller.team == PRIVORACoreGameManager.current.teamB)
		{
			if (baller.data.PRIVORACardState <= 0)
			{
				stateBuffImage_.sprite = CMM.current.ui.createSprite<PRIVORANewCardState>(0);
			}
			else
			{
				stateBuffImage_.sprite = CMM.current.ui.createSprite<PRIVORANewCardState>(baller.data.PRIVORACardState);
			}
		}
		else if (baller.data.PRIVORACardState <= 0)
		{
			stateBuffImage_.sprite = CMM.current.ui.createSprite<PRIVORANewCardState>(0);
		}
		else
		{
			stateBuffImage_.sprite = CMM.current.ui.createSprite<PRIVORANewCardState>(baller.data.PRIVORACardState);
		}
	}

	/// <summary>
	/// The progress image reuses the background sprite so its fill can be drawn over it.
	/// Goalkeepers get their whole skill group hidden. skills must hold at least one entry.
	/// </summary>
	public void setSkillCD()
	{
		if (baller != null && skillbg_ != null && skillprogress_ != null)
		{
			skillbg_.sprite = CMM.current.ui.createSprite<PRIVORANewCardSkill>(baller.data.skills[0].resId);
			skillprogress_.sprite = skillbg_.sprite;
			if (baller.positionType == PRIVORACardPostionMini.GK)
			{
				skillbg_.transform.parent.gameObject.SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// Fill is the share of the cooldown that has passed: with cdTime 10 and 4 seconds left, (10 -
	/// 4) / 10 = 0.6. When no time is left, the fill is full.
	/// </summary>
	public void checkSkillCD()
	{
		if (baller != null && baller.positionType != PRIVORACardPostionMini.GK && baller.data.skills[0] != null && !(skillprogress_ == null))
		{
			if (baller.skillCDTime <= 0f)
			{
				skillprogress_.fillAmount = 1f;
			}
			else
			{
				float elapsed = (float)baller.data.skills[0].cdTime - baller.skillCDTime;
				skillprogress_.fillAmount = elapsed * 1f / (float)baller.data.skills[0].cdTime * 1f;
			}
		}
	}

	/// <summary>
	/// A slot's sprites are rebuilt only when the slot is hidden or holds a different item id than
	/// last time. Slots beyond the player's item count are hidden. The background uses the item's
	/// quality sprite, and armorImg must be at least as long as armorBgImg.
	/// </summary>
	public void checkArmorSkill()
	{
		if (!(baller != null))
		{
			return;
		}
		if (lastArmorIds == null)
		{
			lastArmorIds = new int[armorBgImg.Length];
		}
		for (int i = 0; i < armorBgImg.Length; i++)
		{
			if (armorBgImg[i] != null && baller.data.armorSkillItems != null && baller.data.armorSkillItems.Length > i)
			{
				if (!armorBgImg[i].gameObject.activeSelf || (lastArmorIds != null && lastArmorIds[i] != baller.data.armorSkillItems[i].itemId))
				{
					PRIVORALineupItem lineupItem = baller.data.armorSkillItems[i];
					PRIVORAClassType itemType = lineupItem.itemType;
					PRIVORAItem item = PRIVORAEntityFactory.create(itemType, lineupItem.itemId) as PRIVORAItem;
					armorBgImg[i].sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
					armorImg[i].sprite = CMM.current.ui.createSprite(itemType, item.resId);
					armorBgImg[i].gameObject.SetActive(value: true);
					lastArmorIds[i] = lineupItem.itemId;
				}
			}
			else if (armorBgImg[i] != null && armorBgImg[i].gameObject.activeSelf)
			{
				armorBgImg[i].gameObject.SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// Uses the first book item. Its icons are rebuilt when the container is hidden or the item id
	/// differs from bookId, and the progress images copy those sprites. The fill follows the same
	/// elapsed-share formula as checkSkillCD, with the length taken from bookSkills[0]. With no
	/// book items, the container is hidden.
	/// </summary>
	public void checkBookSkillCD()
	{
		if (baller != null && !(bookskillprogress_ == null) && baller.data.bookSkillItems != null && baller.data.bookSkillItems.Length != 0)
		{
			if (!bookbgImg_.transform.parent.gameObject.activeSelf || (bookId != -1 && bookId != baller.data.bookSkillItems[0].itemId))
			{
				PRIVORALineupItem lineupItem = baller.data.bookSkillItems[0];
				PRIVORAClassType itemType = lineupItem.itemType;
				PRIVORAItem item = PRIVORAEntityFactory.create(itemType, lineupItem.itemId) as PRIVORAItem;
				bookbgImg_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
				bookImg_.sprite = CMM.current.ui.createSprite(itemType, item.resId);
				bookskillBgImgprogress_.sprite = bookbgImg_.sprite;
				bookskillprogress_.sprite = bookImg_.sprite;
				bookbgImg_.transform.parent.gameObject.SetActive(value: true);
                bookId = lineupItem.itemId;
            }
            if (baller.bookSkillCDTime <= 0f)
			{
				bookskillBgImgprogress_.fillAmount = 1f;
				bookskillprogress_.fillAmount = 1f;
			}
			else
			{
				float elapsed = (float)baller.data.bookSkills[0].cdTime - baller.bookSkillCDTime;
				bookskillBgImgprogress_.fillAmount = elapsed * 1f / (float)baller.data.bookSkills[0].cdTime * 1f;
				bookskillprogress_.fillAmount = bookskillBgImgprogress_.fillAmount;
			}
		}
		else if (bookbgImg_.transform.parent.gameObject.activeSelf)
		{
			bookbgImg_.transform.parent.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Applies only to a goalkeeper whose kickOffPercentageLimit is above zero. The label is a
	/// fixed prefix, then the limit, then a percent sign, and it is rewritten on every call.
	/// </summary>
	public void checkTips()
	{
		if (baller.positionType == PRIVORACardPostionMini.GK && baller.data.kickOffPercentageLimit > 0f)
		{
			if (tips_ != null && !tips_.gameObject.activeSelf)
			{
				tips_.gameObject.SetActive(value: true);
			}
			tipsText_.text = "扑救" + baller.data.kickOffPercentageLimit + "%";
		}
		else if (tips_ != null && tips_.gameObject.activeSelf)
		{
			tips_.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Reapplies the name, the star tier and the health bar from the stored player; a player not on
	/// team A gets the team B bar.
	/// </summary>
	public void refreshName()
	{
		if (baller != null)
		{
			nameText_.text = baller.data.name;
			starNameText_.text = baller.data.name;
			setBallerStar(baller);
			setSlideValue(baller, baller.hpProgress, baller.team == PRIVORACoreGameManager.current.teamA);
		}
	}

	/// <summary>
	/// Changes only nameText_, so nothing visible changes while the star name is the one shown.
	/// </summary>
	public void setText(string txt)
	{
		nameText_.text = txt;
	}

	public void setNameTextColor(Color color)
	{
		nameText_.color = color;
	}

	private void OnEnable()
	{
		busy = false;
	}

	/// <summary>
	/// Runs only when the mask's fill differs from the player's current health share and no other
	/// run is active. It captures last and current health once to choose a direction, then moves
	/// the fill each frame toward the live hpProgress and snaps when it reaches or passes it.
	/// Afterwards it hides both masks and clears busy.
	/// </summary>
	public IEnumerator setCutBloodAnimation()
	{
		if (!(maskImage_ == null) && !(baller == null) && maskImage_.fillAmount != baller.hpProgress && !(baller == null) && !busy)
		{
			busy = true;
			float lastHpValue = baller.lastHpValue;
			float hpValue = baller.hpValue;
			float hpMaxValue = baller.hpMaxValue;
			bool finished = false;
			bool increasing = false;
			if (hpValue > lastHpValue)
			{
				increasing = true;
			}
			if (baller.team == PRIVORACoreGameManager.current.teamA)
			{
				teamAMask_.gameObject.SetActive(value: true);
				teamBMask_.gameObject.SetActive(value: false);
				maskImage_ = teamAMask_.gameObject.GetComponent<Image>();
			}
			else
			{
				teamAMask_.gameObject.SetActive(value: false);
                teamBMask_.gameObject.SetActive(value: true);
				maskImage_ = teamBMask_.gameObject.GetComponent<Image>();
			}
			// Starts from the old health so the bar visibly slides from it.
			maskImage_.fillAmount = lastHpValue / hpMaxValue;
			while (!finished)
			{
				if (increasing)
				{
					if (maskImage_.fillAmount >= baller.hpProgress)
					{
						maskImage_.fillAmount = baller.hpProgress;
						finished = true;
					}
					else
					{
						// Each step is 0.01 plus 1.2% of the remaining gap, so it is faster while
						// far away: from 0.5 toward 0.8 the first step is 0.01 + 0.3 × 0.012 =
						// 0.0136.
						maskImage_.fillAmount += 0.01f + (baller.hpProgress - maskImage_.fillAmount) * 0.012f;
					}
				}
				else if (maskImage_.fillAmount <= baller.hpProgress)
				{
					maskImage_.fillAmount = baller.hpProgress;
					finished = true;
				}
				else
				{
					maskImage_.fillAmount -= 0.01f + (maskImage_.fillAmount - baller.hpProgress) * 0.012f;
				}
				yield return new WaitForEndOfFrame();
			}
			teamAMask_.gameObject.SetActive(value: false);
			teamBMask_.gameObject.SetActive(value: false);
			busy = false;
		}
	}
}
