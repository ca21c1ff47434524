/*
 * Shows one coach in the guild coach bag and starts lending it. LoadData draws the coach and the
 * guild contribution for its quality, and both buttons open the lend board under the transform the
 * bag board passed in.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildCoachBagItem : PRIVORACoachCommonItem
{
	[SerializeField]
	protected Text guildContribution_;

	[SerializeField]
	protected Button itemBtn_;

	[SerializeField]
	protected Button itemBtn1_;

	private Transform parent_;

	private void Awake()
	{
		itemBtn_.onClick.AddListener(LendCoach);
		itemBtn1_.onClick.AddListener(LendCoach);
	}

	public void LoadData(PRIVORACoach coach, Transform parent)
	{
		if (coach == null)
		{
			return;
		}
		parent_ = parent;
		LoadCommon(coach, true, false, true);

		if (privoRaCoachSkillItem_ != null)
			privoRaCoachSkillItem_.ShowNameBg(false);

		// This lookup reads coach_, the base-class field, rather than the coach argument, and
		// matches its quality against each row's qualityId.
		PRIVORACoachLendSocietySum societyInfo = PRIVORAEntityFactory.createBySource<PRIVORACoachLendSocietySum>().FirstOrDefault(a => a.qualityId == (int)coach_.quality);
		
		// With no matching quality row the contribution text is hidden; otherwise the first
		// matching row's SocietySum is shown.
		guildContribution_.gameObject.SetActive(societyInfo != null);

		if (societyInfo != null) guildContribution_.text = societyInfo.SocietySum.ToString();
	}

	private void LendCoach()
	{		
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<PRIVORAGuildLendCoach>("Prefabs/UI/Guild/", parent_).Load(coach_);		
	}

	public override void OnIconClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");

		CMM.current.ui.showPRIVORAScale<PRIVORACoachDetailBoard>("Prefabs/UI/Coach/").LoadData(coach_, true, false, true);
	}
}
