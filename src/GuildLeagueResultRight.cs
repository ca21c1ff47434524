/*
 * Builds the right side of the guild league result board: club level bar, league point change,
 * match rewards and shortcuts to upgrade a lineup card. loadData finds the first lineup card that
 * can gain a star and the first with unworn armor, lights or darkens the matching buttons, wires
 * the buttons only when the match was not won, writes the point change and starts the club exp
 * animation. IEOutput adds the reward items, the click handlers pass the chosen index on and start
 * the board's confirmOK, and closeFX hides the effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using DG.Tweening;
using Object = UnityEngine.Object;
using System;

public class GuildLeagueResultRight : MonoBehaviour {

	[SerializeField]
	protected GuildLeagueResultBoard guildLeagueResultBoard_;
	[SerializeField]
	protected Text clubLV_;
	[SerializeField]
	protected CCLoadingBar clubExps_;
	[SerializeField]
	protected Text cupVary_;
	[SerializeField]
	protected RectTransform outputs_;
	//球员升星
	[SerializeField]
	protected Button starUpBtn_;
	[SerializeField]
	protected GameObject starUpFx_;

	//球员提升按钮
	[SerializeField]
	protected Button tiShengBtn_;
	[SerializeField]
	protected GameObject tiShengFx_;
	//进阶按钮
	[SerializeField]
	protected Button shengJieBtn_;
	[SerializeField]
	protected GameObject shengJieFx_;

	/// <summary>
	/// Indexes into the sorted card array built in loadData; -99 until a card is found.
	/// </summary>
	private int StarPromoteCard = -99;
	private int clothWearCard_ = -99;

	private bool isStarStone_;
	private bool isClothWear_;

	void Awake()
	{
		starUpFx_.gameObject.SetActive(false);
		tiShengFx_.gameObject.SetActive(false);
		shengJieFx_.gameObject.SetActive(false);
	}

	public void loadData(FinishSocietyMatchWrapper wrapper, int tempSinglePoint)
	{
		//判断能不能升星, 能就进阶
		//数据
		var playerCardArr = GM.current.playerClub.getTeamALineupCards ();
		// Sorted by footballerPosition1 and FIFAAbility descending, then abilityValue ascending;
		// the stored indexes refer to this order.
		var cards = playerCardArr.OrderByDescending (a => a.footballerPosition1).ThenByDescending (a => a.FIFAAbility).ThenBy (a => a.abilityValue).ToArray ();

		//判断能不能升级: 球员的碎片控制在 ?以上: 1/2星;

		for(int j = 0; j < cards.Length; j++)
		{
			if(cards[j].star < 5)
			{
				int showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(cards[j]);
				var soulStone = GM.current.playerClub.items.FirstOrDefault(a => a.type == ClassType.CardSoulStone && a.id == cards[j].id);
				var number = soulStone == null ? 0 : soulStone.number;
				// The required soul stones come from the CardStarEvolution row matching the card's
				// displayed FIFA ability and current star; a missing soul stone item counts as 0.
				int soulCount = CCEntityFactory.createBySource<CardStarEvolution>().Where(a=>a.FIFAAbilityLevel == showFIFAAbility).FirstOrDefault(t => t.starLevel == cards[j].star).soulStoneCount;
				if(number >= soulCount)
				{
					StarPromoteCard = j;
					isStarStone_ = true;
					break;
				}
			}

		}
		if (isStarStone_ == false) 
		{
			starUpBtn_.GetComponent<Image>().color = Color.black;
		}
		else
		{
			starUpFx_.gameObject.SetActive(true);

		}

		//提升完成升级  显示动态按钮 判断球员提升
		for(int j = 0; j < cards.Length; j++)
		{
			// calArmor runs before isHasArmorNoWear for each card checked; the loop stops at the
			// first card with armor not worn.
			cards [j].calArmor ();
			if(cards[j].isHasArmorNoWear())
			{
				isClothWear_ = true;
				clothWearCard_ = j;
				break;
			}
		}
		if (isClothWear_ == false) 
		{
			tiShengBtn_.GetComponent<Image>().color = Color.black;
			shengJieBtn_.GetComponent<Image>().color = Color.black;

		}
		else
		{
			tiShengFx_.gameObject.SetActive(true);
			shengJieFx_.gameObject.SetActive(true);
		}

		// A draw counts as not won. On a win the rewards area is cleared and the three buttons get
		// no click listeners.
		if(wrapper.ourGoal > wrapper.npcGoal)
		{
			outputs_.CCRemoveAllChildren ();
			CMM.current.playSoundEffectBackup1("Audio/winGame");
			CMM.current.soundEffect.volume = 1;
		}
		else
		{
			//绑定按钮
			starUpBtn_.onClick.AddListener (clickStarPromoteCard);
			tiShengBtn_.onClick.AddListener (clickPromoteCard);
			shengJieBtn_.onClick.AddListener (clickPromoteCard);
			CMM.current.playSoundEffectBackup1("Audio/failGame");
			CMM.current.soundEffect.volume = 1;
		}
		// Example: tempSinglePoint 1000 with singlePoint 1020 shows "1020 (+20)", with 980 shows
		// "980 (-20)"; equal points show "(+0)".
		if (wrapper.singlePoint >= tempSinglePoint) {
			//上升的积分;
			cupVary_.text = wrapper.singlePoint + " (+" + (wrapper.singlePoint - tempSinglePoint) + ")";
		} else {
			//下降的积分;
			cupVary_.text = wrapper.singlePoint + " (-" + (tempSinglePoint - wrapper.singlePoint) + ")";
		}
		var playerClube = GM.current.playerClub;
		// Wrapper exp and level go in as the current values and the club's as the old ones.
		StartCoroutine (startProgressAnimation<ClubLevel>(clubExps_, clubLV_, wrapper.exp, playerClube.exp, wrapper.level,  playerClube.level));
	}

	//比赛得到的物品
	public System.Collections.IEnumerator IEOutput()
	{
		var wrapper = GM.current.getDelivery<FinishSocietyMatchWrapper>();

		//比赛奖励
		if(wrapper.items != null)
		{
			//播放物品动画
			for(int i = 0; i < wrapper.items.Length; i++)
			{
				var item = wrapper.items [i];

				// Each reward gets its own GameResultItem under outputs_, shown 0.05 s apart.
				var prefabAnalysisItem = CMM.current.ui.show<GameResultItem>(outputs_);

				prefabAnalysisItem.loadData(item);
				yield return new WaitForSeconds(0.05f);
			}
		}
	}

	/// <summary>
	/// Same level stepping as the card bar animation, including setting the board's isFx on levels
	/// after the first, but with no item effect at the end.
	/// </summary>
	private IEnumerator startProgressAnimation<T> (CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel ,new()
	{
		if (currentExp == -99) 
		{
			currentExp = 0;
		}
		int newLevel;
		lvText.text = "LV" + oldLevel.ToString ();
		var clubLevels = CCEntityFactory.createBySource<T> ();
		int i = 0;
		do
		{
			newLevel = oldLevel + i;
			var currentEntiyLevel = clubLevels.FirstOrDefault (a => { return a.id == newLevel; });

			if(currentEntiyLevel == null)
			{
				loadingBar.setText (l.localize("已满级"));
				loadingBar.value = 1;
				yield break;
			}

			lvText.text = "LV" + currentEntiyLevel.id.ToString ();

			if(newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
			{
				loadingBar.setText  (l.localize("已满级"));
				loadingBar.value = 1;
				yield break;
			}

			//当前的进度
			loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
			if(i == 0)
			{
				yield return new WaitForSeconds(0.25f);
			}

			var target = currentExp;
			var origin = oldExp;

			if(newLevel < currentLevel)
			{
				target = currentEntiyLevel.levelUpExp;
				if(newLevel != oldLevel)
				{
					guildLeagueResultBoard_.isFx = true;
					origin = 0;
				}
			}
			else if(newLevel != oldLevel)
			{
				origin = 0;
			}

			yield return StartCoroutine(loadingBar.setAnimationValue(target, origin, currentEntiyLevel.levelUpExp));
			i = i + 1;
		}while(currentLevel > newLevel);
	}

	//球员提升  查找当前是否有异常球员，并修改状态
	public void clickPromoteCard()
	{
		// Both the upgrade and the advance button route here and promote the same card index.
		if(isClothWear_ == false)
		{
			CMM.current.ui.showSingletonMessage (l.localize("没有可进阶球员!"), 1.5f);
			return;
		}

		//找到对应的卡牌 
		GM.current.needPromoteCardIndex = clothWearCard_;
		GM.current.needPromoteCard = true;
		StartCoroutine(guildLeagueResultBoard_.confirmOK ());
	}

	//球员升星 找到对应的球员
	private void clickStarPromoteCard ()
	{
		if(isStarStone_ == false)
		{
			CMM.current.ui.showSingletonMessage (l.localize("没有可升星球员!"), 1.5f);
			return;
		}
		GM.current.needStarPromoteCard = true;
		// StarPromoteCard is likewise an index into loadData's sorted array.
		GM.current.starPromoteCardIndex = StarPromoteCard;
		StartCoroutine (guildLeagueResultBoard_.confirmOK());
	}

	/// <summary>
	/// Hides the three button effects that loadData may have turned on.
	/// </summary>
	public void closeFX()
	{
		starUpFx_.gameObject.SetActive(false);
		tiShengFx_.gameObject.SetActive(false);
		shengJieFx_.gameObject.SetActive(false); 
	}
}
