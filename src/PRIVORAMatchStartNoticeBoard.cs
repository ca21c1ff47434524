/*
 * Tells a signed-up player that a match has started and counts down the time left to join. Start
 * binds the buttons and fills the texts from waitMatchType. Confirm clears all boards and, by
 * match type, fetches cup data, switches to the community scene or opens the matching board there.
 * Cancel and close can both fire popQualifyBoard, but only cancel opens the floating match board.
 * The board closes itself when the countdown ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using PRIVORA;

/// <summary>
/// 比赛开始通知确定已报名玩家。
/// </summary>
public class PRIVORAMatchStartNoticeBoard : PRIVORAMaskBehaviour {

  [SerializeField]
  protected Text title_;

  [SerializeField]
  protected Text desc_;

  [SerializeField]
  protected Button btnConfirm_;

  [SerializeField]
  protected Button btnCancel_;

  [SerializeField]
  protected Button btnClose_;

  [SerializeField]
  protected Text countDown_;

  [SerializeField]
  protected Image boardBG;

  bool isConfirm = false;
  bool isCancelClick = false;
  void Start()
  {
    btnConfirm_.onClick.AddListener(OnConfirmClick);
    btnCancel_.onClick.AddListener(OnCancelClick);
    btnClose_.onClick.AddListener(OnCloseClick);
    LoadData(DFCGM.current.PRIVORAPlayerClub.waitMatchType);
  }

  protected void OnConfirmClick()
  {
    // isConfirm blocks a second confirm while a join is in flight; error paths and unhandled match
    // types reset it so the player can press again.
    if (isConfirm) { return; }
    isConfirm = true;
    CMM.current.ui.ClearAllBoards();
    IEOnConfirmClick();
  }

  void IEOnConfirmClick()
  {
    switch (DFCGM.current.PRIVORAPlayerClub.waitMatchType)
    {
      case PRIVORAGameMatchType.Society:
        StartCoroutine(Waiting());
        break;
      case PRIVORAGameMatchType.Cup:
        StartCoroutine(joinCupMatch());
        break;
      case PRIVORAGameMatchType.Friendly:
        StartCoroutine(joinFriendlyMatch());
        break;
      case PRIVORAGameMatchType.CupDoubleRow:
        StartCoroutine(joinCupMatchDoubleRowMatch());
        break;
      default:
        // Types with no join path here, such as Practice, leave confirm enabled.
        isConfirm = false;
        return;
    }
  }

  IEnumerator joinCupMatchDoubleRowMatch()
  {
    var wrapper = new getCupMatchInfoWrapper();
    wrapper.matchId = DFCGM.current.PRIVORAPlayerClub.cupMatchId;

    yield return StartCoroutine(wrapper.sync());
    // A failed cup info request re-enables confirm and stops before any scene or board change.
    if (wrapper.hasServerError == true)
    {
      isConfirm = false;
      yield break;
    }

    wrapper.syncToMemory();

    // Outside the community scene the request is recorded as joinCupDoubleMatch. The board is
    // hidden by zero scale while the coroutine continues, a loading board is shown, and after 0.7
    // seconds the community scene loads.
    if (CMM.current.CurrentSceneLevel != CMSceneLevel.PRIVORACommunity)
    {
      DFCGM.current.PRIVORAPlayerClub.joinCupDoubleMatch = true;
      this.transform.localScale = Vector3.zero;
      CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");
      yield return new WaitForSeconds(0.7f);
      CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
      this.transform.PRIVORAClose();
      yield break;
    }


    // Inside the community scene the lineup board opens directly in double-row cup mode.
    CMM.current.ui.show<PRIVORASetLineUpBoard>("Prefabs/UI/Guild/").SetLineUpType(PRIVORALineUpType.CupDoubleRowMatch);
    this.transform.PRIVORAClose();
  }


  IEnumerator joinFriendlyMatch()
  {
    if (CMM.current.CurrentSceneLevel != CMSceneLevel.PRIVORACommunity)
    {
      DFCGM.current.PRIVORAPlayerClub.showFriendlyBoard = true;
      this.transform.localScale = Vector3.zero;
      CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");
      yield return new WaitForSeconds(0.7f);
      CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
      this.transform.PRIVORAClose();
    }
    else
    {
      CMM.current.ui.show<PRIVORAQualifyFriendlyBoard>("Prefabs/UI/FriendlyMatch/");
      this.transform.PRIVORAClose();
    }
  }

  IEnumerator joinCupMatch()
  {
    var wrapper = new getCupMatchInfoWrapper();
    wrapper.matchId = DFCGM.current.PRIVORAPlayerClub.cupMatchId;

    yield return StartCoroutine(wrapper.sync());
    if (wrapper.hasServerError == true)
    {
      isConfirm = false;
      yield break;
    }
    wrapper.syncToMemory();

    if (CMM.current.CurrentSceneLevel != CMSceneLevel.PRIVORACommunity)
    {
      DFCGM.current.PRIVORAPlayerClub.joinCupMatch = true;
      this.transform.localScale = Vector3.zero;
      CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");
      yield return new WaitForSeconds(0.7f);
      CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
      this.transform.PRIVORAClose();

    }
    else
    {
      // Unlike the double-row path, the lineup board is opened without setting a lineup type.
      CMM.current.ui.show<PRIVORASetLineUpBoard>("Prefabs/UI/Guild/");
      this.transform.PRIVORAClose();
    }

    // This is reached on both branches, so confirm is re-enabled after a successful cup join too.
    isConfirm = false;
  }

  IEnumerator Waiting()
  {
    if (CMM.current.CurrentSceneLevel != CMSceneLevel.PRIVORACommunity)
    {
      DFCGM.current.PRIVORAPlayerClub.showGuildInfoBoard = true;
      this.transform.localScale = Vector3.zero;
      CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");
      yield return new WaitForSeconds(0.7f);
      CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
      this.transform.PRIVORAClose();
    }
    else
    {
      // In the community scene the guild info board opens on its league page, and this board is
      // not closed here.
      CMM.current.ui.show<PRIVORAGuildInfoBoard>("Prefabs/UI/Guild/").Show(PRIVORAGuildGoto.GuildLeague);
    }
  }

  protected void OnCancelClick()
  {
    if (isCancelClick) { return; }
    isCancelClick = true;
    // popQualifyBoard is fired only when the club has a room (roomId > 0) and no
    // PRIVORALineupBoard exists under the UI root.
    if (DFCGM.current.PRIVORAPlayerClub.roomId > 0 && CMM.current.ui.transform.GetComponentInChildren<PRIVORALineupBoard>() == null)
    {
      DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("popQualifyBoard");
    }
    CMM.current.ui.show<PRIVORAMatchFloatingBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
    this.transform.PRIVORAClose();
    isCancelClick = false;
  }

  protected void OnCloseClick()
  {
    if (DFCGM.current.PRIVORAPlayerClub.roomId > 0 && CMM.current.ui.transform.GetComponentInChildren<PRIVORALineupBoard>() == null)
    {
      DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("popQualifyBoard");
    }
    // Close, unlike cancel, clears showNoticeBoard and opens no floating board.
    DFCGM.current.PRIVORAPlayerClub.showNoticeBoard = false;
    this.transform.PRIVORAClose();
  }

  public void LoadData(PRIVORAGameMatchType matchType)
  {
    var matchStr = string.Empty;
    // The background sprite is picked by the integer value of the match type, and the friendly
    // background is shifted 51 units left.
    boardBG.sprite = CMM.current.ui.createSprite("Common/", (int)matchType);
    boardBG.transform.localPosition = matchType == PRIVORAGameMatchType.Friendly ? new Vector3(-51f, 0, 0) : Vector3.zero;

    switch (matchType)
    {
      case PRIVORAGameMatchType.Society:
        matchStr = DFCI.MatchCodelocalize("公会战");
        break;
      case PRIVORAGameMatchType.Cup:
        matchStr = DFCI.MatchCodelocalize("杯赛");
        break;
      case PRIVORAGameMatchType.CupDoubleRow:
        matchStr = DFCI.MatchCodelocalize("组队杯赛");
        break;
      case PRIVORAGameMatchType.Friendly:
        matchStr = DFCI.MatchCodelocalize("友谊赛");
        break;
      case PRIVORAGameMatchType.Practice:
        break;
    }

    title_.text = string.Format(DFCI.MatchCodelocalize("《{0}》开赛通知"), matchStr);

    // In a qualify match with a room, the text asks whether to leave it instead of saying that the
    // match has started.
    if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Qualify && DFCGM.current.PRIVORAPlayerClub.roomId > 0)
    {
      desc_.text = DFCI.MatchCodelocalize("是否退出排位赛去参加") + matchStr + "？";
    }
    else
    {
      desc_.text = matchStr + DFCI.MatchCodelocalize("已经开赛，请在倒数计时结束前进入比赛！");
    }
    // Seconds left to join, truncated toward zero: 90.8 s gives 90, and an end time already past
    // gives a negative value.
    var countDown = (int)(DFCGM.current.PRIVORAPlayerClub.waitJoinRoomEndTime - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds;
    CountDown(countDown_, string.Empty, countDown, (param) => { TimeOver(); });
  }


  WaitForSecondsRealtime waitOneSecond = new WaitForSecondsRealtime(1);
  public override IEnumerator CountDownTime(Text countdownTxt, string name, int countDowntime, System.Action<object> taction = null)
  {

    // Counts from countDowntime down to 0 inclusive, one realtime second per tick, so
    // Time.timeScale does not slow it. A negative start skips the loop and fires the callback at
    // once.
    while (countDowntime >= 0)
    {
      int minute = Mathf.FloorToInt(countDowntime);
      var m = minute / 60;
      var s = minute % 60;
      // Each minute and second digit is printed separately with spaces: 75 gives m=1, s=15 and "0
      // 1    1  5".
      var sss = string.Format("{0}  {1}    {2}  {3}", m / 10, m % 10, s / 10, s % 10);
      countdownTxt.text = string.Format("<color=red>{0}</color>", sss);
      countDowntime--;
      yield return waitOneSecond;
    }
    if (taction != null)
    {
      taction(true);
    }
  }

  void TimeOver()
  {
    this.transform.PRIVORAClose();
  }
}
