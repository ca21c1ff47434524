/*
 * A bodiless skill AI that adds the caster's scaled, floored skill points to its team without any
 * energy charge. The coroutine path plays the first skill's sound and waits a frame.
 * executeWithoutBody attaches effect 2191 to the baller and adds the points. It also holds private
 * icon-flight helpers that clamp an off-screen start position, glide a UI icon to the point
 * display and report the count to GamePoint.
 */
using UnityEngine;
using System.Collections;

public class AddOurTeamSkillPointNoComsumeAI : SingleMatchNoramlAI
{
	public AddOurTeamSkillPointNoComsumeAI()
	{
		level = 200;
		ratio = 0.11181f;
		type = AIType.Initiative;
		priority = AIPriority.HighesetHigher;
		noBody = true;
	}

	protected override IEnumerator execute(Baller currentBaller)
	{
		// When a replacement is registered under this id, it handles the call instead of the local
		// iterator.
		if (IFix.WrappersManagerImpl.IsPatched(19876)) { return IFix.WrappersManagerImpl.GetPatch(19876).__Gen_Wrap_95(this, currentBaller); }
		return executeRoutine(currentBaller);
	}

	private IEnumerator executeRoutine(Baller currentBaller)
	{
		// Only skills[0] is read, so the baller needs at least one skill.
		string s = currentBaller.data.skills[0].soundEffectId;
		CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + s.ToString());
		yield return new WaitForEndOfFrame();
	}

	public override void executeWithoutBody(Baller currentBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched(19883)) { IFix.WrappersManagerImpl.GetPatch(19883).__Gen_Wrap_7(this, currentBaller); return; }
		GameObject skillEffect = CoreGameManager.current.showSkillEffect(GM.current.transform, 2191);
		// A missing effect only skips placement; the points are still added.
		if (skillEffect)
		{
			skillEffect.transform.position = currentBaller.transform.position;
			skillEffect.gameObject.GetComponent<GuZhuYiZhi>().setParent(currentBaller.transform);
		}
		// Example: skillPoint 8 with addPointSpeedPer 50 gives 12.
		int addedPoints = Mathf.FloorToInt(currentBaller.data.skillPoint * (1f + currentBaller.data.addPointSpeedPer / 100f));
		currentBaller.team.addTeamPoint(addedPoints);
	}

	private void playBloodFly(Baller currentBaller, GameObject iconEffect)
	{
		if (IFix.WrappersManagerImpl.IsPatched(19884)) { IFix.WrappersManagerImpl.GetPatch(19884).__Gen_Wrap_28(this, currentBaller, iconEffect); return; }
		StartCoroutine(fly(currentBaller, iconEffect));
	}

	private IEnumerator fly(Baller currentBaller, GameObject iconEffect)
	{
		if (IFix.WrappersManagerImpl.IsPatched(19885)) { return IFix.WrappersManagerImpl.GetPatch(19885).__Gen_Wrap_93(this, currentBaller, iconEffect); }
		return flyRoutine(currentBaller, iconEffect);
	}

	private IEnumerator flyRoutine(Baller currentBaller, GameObject iconEffect)
	{
		Vector3 v = CoreGameManager.current.convertToCanvasPosition(currentBaller.headTranform.position + Vector3.up * 0.55f);
		// Only when the baller is off camera is x clamped to 40 from the edges and z to 20 from
		// top and bottom.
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
		// Each frame the icon moves by timer/time of the full offset, so it travels for about one
		// second.
		while (timer <= time)
		{
			rectTransform.transform.position = position + timer / time * offset;
			yield return new WaitForEndOfFrame();
			timer += GM.current.deltaTime;
		}
		// The point total is recomputed with the same formula rather than passed in.
		int addedPoints = Mathf.FloorToInt(currentBaller.data.skillPoint * (1f + currentBaller.data.addPointSpeedPer / 100f));
		gamePoint.setIsUseSkill(true);
		gamePoint.setPlayNumber(Mathf.Abs(addedPoints));
	}
}
