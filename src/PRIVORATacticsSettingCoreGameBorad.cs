/*
 * Runs the in-match tactics board. It loads the club's saved attack and defense tactics and, when
 * the cup guide is active, steps through guide steps 10002 to 10004. Awake binds the continue
 * handler and Start loads data. On continue, a coroutine may first sync the guide ids with the
 * server, then writes the chosen tactics to the club lineup and team A and destroys the board.
 */
using System.Collections;
using UnityEngine;

public class PRIVORATacticsSettingCoreGameBorad : PRIVORATacticsSettingBorad
{
  private bool needSubmitGuide;

  private void Awake()
  {
    this.loadpassBallData();
    this.ContinueBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(this.ContinueBtnClick));
  }

  private void Start()
  {
    this.attackType = DFCGM.current.PRIVORAPlayerClub.lineup.newTacticsAttackId;
    this.defenseType = DFCGM.current.PRIVORAPlayerClub.lineup.newTacticsDefendId;
    // Shows the tactics guide prompt only when guide 10001 is passed and 10002 is not.
    if (PRIVORACoreGameManager.current.yongCupGuideState && DFCGM.current.PRIVORAPlayerClub.passGuide(10001) && !DFCGM.current.PRIVORAPlayerClub.passGuide(10002))
      CMM.current.ui.show<PRIVORAGuideStepZhanShuZLTP>("Prefabs/UI/Guide/");
    this.getAttackMaxType();
    // Loads with attackTypeMax, which the previous call sets, rather than attackType.
    this.LoadData(this.attackTypeMax, this.defenseType);
    this.showPassBallBtn();
  }

  public override void Change()
  {
    // While the cup guide is active, goes straight to ChangeData and skips the base Change.
    if (PRIVORACoreGameManager.current.yongCupGuideState)
      this.ChangeData();
    else
      base.Change();
  }

  public override void ChangeData()
  {
    base.ChangeData();
    // Goes on only in the cup guide, with 10002 not yet passed and LongPass chosen; it then closes
    // 10002 and shows the speech for step 10003.
    if (!PRIVORACoreGameManager.current.yongCupGuideState || DFCGM.current.PRIVORAPlayerClub.passGuide(10002) || this.attackType != PRIVORATacticsAttackType.LongPass)
      return;
    DFCGM.current.PRIVORAPlayerClub.closeGuide(10002);
    CMM.current.ui.show<PRIVORAGuideCommonMatchSpeak>("Prefabs/UI/Guide/").loadData(new int[1]
    {
      10003
    });
  }

  public void ContinueBtnClick()
  {
    // Closes step 10004 once 10003 is passed and restores the time scale; needSubmitGuide tells
    // the coroutine to report all five guide ids.
    if (PRIVORACoreGameManager.current.yongCupGuideState && DFCGM.current.PRIVORAPlayerClub.passGuide(10003) && !DFCGM.current.PRIVORAPlayerClub.passGuide(10004))
    {
      DFCGM.current.PRIVORAPlayerClub.closeGuide(10004);
      PRIVORACoreGameManager.current.resetTimeScale();
      this.needSubmitGuide = true;
    }
    this.StartCoroutine(this.IEContinueBtnClick());
  }

  private IEnumerator IEContinueBtnClick()
  {
    PRIVORATacticsSettingCoreGameBorad settingCoreGameBorad = this;
    if (settingCoreGameBorad.needSubmitGuide)
    {
      PRIVORAGuideNotForceWrapper w = new PRIVORAGuideNotForceWrapper();
      w.guideIds = "10000,10001,10002,10003,10004";
      // Waits for the server sync, and copies the result to memory only if no server error came
      // back.
      yield return (object) settingCoreGameBorad.StartCoroutine(w.sync());
      if (!w.hasServerError)
        w.syncToMemory();
      w = (PRIVORAGuideNotForceWrapper) null;
    }
    DFCGM.current.PRIVORAPlayerClub.lineup.newTacticsAttackId = settingCoreGameBorad.attackType;
    DFCGM.current.PRIVORAPlayerClub.lineup.newTacticsDefendId = settingCoreGameBorad.defenseType;
    PRIVORACoreGameManager.current.teamA.data.lineup.newTacticsAttackId = settingCoreGameBorad.attackType;
    // While a coach tactic change is running, the new defense id goes into
    // newSettingTacticsDefendId and the live newTacticsDefendId stays unchanged; the attack id is
    // applied either way.
    if (PRIVORACoreGameManager.current.teamA.data.lineup.isCoachTacticChanging == 1)
    {
      PRIVORACoreGameManager.current.teamA.data.lineup.newSettingTacticsDefendId = settingCoreGameBorad.defenseType;
      Debug.Log((object) ("<color=cyan>教练技执行中 " + (object) PRIVORACoreGameManager.current.teamA.data.lineup.newTacticsDefendId + " 之后将变为" + (object) settingCoreGameBorad.defenseType + "</color>"));
    }
    else
      PRIVORACoreGameManager.current.teamA.data.lineup.newTacticsDefendId = settingCoreGameBorad.defenseType;
    // Destroys the board at once, after all tactic ids have been written.
    Object.DestroyImmediate(settingCoreGameBorad.gameObject);
  }
}
