/*
 * A bodiless skill AI that raises the caster's team points. The coroutine path only plays the
 * first skill's sound and waits one frame. executeWithoutBody does the actual work: it charges
 * energy, attaches effect 2191 to the baller and adds the floored, scaled points to the team. For
 * team A it also starts a coroutine that flies a UI icon from the baller's head to the point
 * display, then passes the point count to GamePoint.
 */
using UnityEngine;
using System.Collections;

public class AddOurTeamSkillPointAI : SingleMatchNoramlAI
{
	/// <summary>
	/// Only fixed tuning fields are set here; with noBody true, the skill's effect lives in
	/// executeWithoutBody.
	/// </summary>
	public AddOurTeamSkillPointAI()
	{
		level = 200;
		ratio = 0.1118f;
		type = AIType.Initiative;
		priority = AIPriority.HighesetHigher;
		noBody = true;
	}

	protected override IEnumerator execute(Baller currentBaller)
	{
		// If a replacement is registered under this id, the call is routed to it; otherwise the
		// local iterator runs.
		if (IFix.WrappersManagerImpl.IsPatched(19852)) { return IFix.WrappersManagerImpl.GetPatch(19852).__Gen_Wrap_95(this, currentBaller); }
		return executeRoutine(currentBaller);
	}

	private IEnumerator executeRoutine(Baller currentBaller)
	{
		string s = currentBaller.data.skills[0].soundEffectId;
		CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + s.ToString());
		yield return new WaitForEndOfFrame();
	}

	public override void executeWithoutBody(Baller currentBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched(19859)) { IFix.WrappersManagerImpl.GetPatch(19859).__Gen_Wrap_7(this, currentBaller); return; }
		// Cost is a percentage of max HP, e.g. hpMaxValue 1000 and energyAddPer 5 give 50.
		float energyCost = currentBaller.hpMaxValue * currentBaller.data.energyAddPer / 100f;
		currentBaller.consumeEnergyForAddOurTeamSkillPoint(energyCost, true);
		GameObject skillEffect = CoreGameManager.current.showSkillEffect(GM.current.transform, 2191);
		if (skillEffect)
		{
			skillEffect.transform.position = currentBaller.transform.position;
			skillEffect.gameObject.GetComponent<GuZhuYiZhi>().setParent(currentBaller.transform);
		}
		// Only team A gets the flying icon.
		if (currentBaller.team == CoreGameManager.current.teamA)
		{
			GameObject iconEffect = CoreGameManager.current.showSkillEffect(CMM.current.ui.transform, 2192);
			if (iconEffect)
			{
				playBloodFly(currentBaller, iconEffect);
			}
		}
		// e.g. skillPoint 10 and addPointSpeedPer 25 give 12.5, floored to 12; flyRoutine repeats
		// this formula for display.
		int addedPoints = Mathf.FloorToInt(currentBaller.data.skillPoint * (1f + currentBaller.data.addPointSpeedPer / 100f));
		currentBaller.team.addTeamPoint(addedPoints);
	}

	private void playBloodFly(Baller currentBaller, GameObject iconEffect)
	{
		if (IFix.WrappersManagerImpl.IsPatched(19861)) { IFix.WrappersManagerImpl.GetPatch(19861).__Gen_Wrap_28(this, currentBaller, iconEffect); return; }
		StartCoroutine(fly(currentBaller, iconEffect));
	}

	private IEnumerator fly(Baller currentBaller, GameObject iconEffect)
	{
		if (IFix.WrappersManagerImpl.IsPatched(19862)) { return IFix.WrappersManagerImpl.GetPatch(19862).__Gen_Wrap_93(this, currentBaller, iconEffect); }
		return flyRoutine(currentBaller, iconEffect);
	}

	private IEnumerator flyRoutine(Baller currentBaller, GameObject iconEffect)
	{
		Vector3 v = CoreGameManager.current.convertToCanvasPosition(currentBaller.headTranform.position + Vector3.up * 0.55f);
		// Off-camera ballers are clamped to stay 40 from the screen's sides and 20 from its top
		// and bottom, using z as the vertical axis; e.g. x 2000 on a 1920-wide screen becomes
		// 1880.
		if (!currentBaller.isInCameraRange())
		{
			if (v.x > (float)Screen.width - 40f)
			{
				v.x = (float)Screen.width - 40f;
			}
			else if (v.x < 40f)
			{
				v.x = 40f;
			}
			if (v.z > (float)Screen.height - 20f)
			{
				v.z = (float)Screen.height - 20f;
			}
			else if (v.z < 20f)
			{
				v.z = 20f;
			}
		}
		GamePoint gamePoint = CoreGameManager.current.gamePoint;
		Vector3 woldPosFromScreen = CMM.current.ui.getWoldPosFromScreen(v, iconEffect.transform as RectTransform);
		iconEffect.transform.position = woldPosFromScreen;
		RectTransform rectTransform = iconEffect.transform as RectTransform;
		RectTransform iconTran = gamePoint.getIconTran();
		float time = 1f;
		Vector3 offset = iconTran.transform.position - rectTransform.transform.position;
		Vector3 position = rectTransform.transform.position;
		float timer = 0f;
		// Linear flight over one second of GM deltaTime; at timer 0.5 the icon sits halfway.
		while (timer <= time)
		{
			rectTransform.transform.position = position + timer / time * offset;
			yield return new WaitForEndOfFrame();
			timer += GM.current.deltaTime;
		}
		int addedPoints = Mathf.FloorToInt(currentBaller.data.skillPoint * (1f + currentBaller.data.addPointSpeedPer / 100f));
		gamePoint.setIsUseSkill(true);
		// Abs keeps the shown count positive if the points came out negative.
		gamePoint.setPlayNumber(Mathf.Abs(addedPoints));
	}
}
