/*
 * A header-receive skill AI whose decision and sound playback can be replaced by registered
 * handlers; by default it plays the first skill's sound.
 */
using UnityEngine;

public class AirRaidWarningAI : AntiHeadShootAI
{
	private string stateName;

	public AirRaidWarningAI()
	{
		level = 200;
		ratio = 0.1211f;
		param = AnimatorParam.HeadReceive;
		type = AIType.Initiative;
		priority = AIPriority.HighesetHigher;
		isSkill = true;
	}

	protected override bool think(Baller currentBaller)
	{
		// Returns false unless a replacement is registered under 19892, in which case that
		// replacement's result is returned.
		return IFix.WrappersManagerImpl.IsPatched(19892) && IFix.WrappersManagerImpl.GetPatch(19892).__Gen_Wrap_30(this, currentBaller);
	}

	protected override void playSoundAndFXEffect(Baller currentBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched(19893)) { IFix.WrappersManagerImpl.GetPatch(19893).__Gen_Wrap_7(this, currentBaller); return; }
		string s = currentBaller.data.skills[0].soundEffectId;
		CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + s.ToString());
	}
}
