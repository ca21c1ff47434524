/*
 * Drives the stadium badge and the scoreboard digit meshes. Start sets the first Acaodis_ texture
 * and returns at once in YoungCup matches. On a first game entered in Init it hides the badge and
 * zeroes the digits. It then waits for matchState to leave Init, gives the badge materials both
 * teams' logos and zeroes the digits again. After that, LateUpdate compares the cached scores with
 * each team's score and, on a change, writes the tens and units digits to both digit sets. Each
 * digit renderer shows a texture made from the digit's string.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FootballFieldController : MonoBehaviour {
  [SerializeField]
  private MeshRenderer badgeAvatar_;
  [SerializeField]
  private MeshRenderer homeScoreTen_;
  [SerializeField]
  private MeshRenderer homeScoreUnit_;
  [SerializeField]
  private MeshRenderer homeScoreTen11_;
  [SerializeField]
  private MeshRenderer homeScoreUnit11_;
  [SerializeField]
  private MeshRenderer awayScoreTen_;
  [SerializeField]
  private MeshRenderer awayScoreUnit_;
  [SerializeField]
  private MeshRenderer awayScoreTen11_;
  [SerializeField]
  private MeshRenderer awayScoreUnit11_;
  [SerializeField]
  private Texture2D [] Acaodis_;
  [SerializeField]
  private MeshRenderer AcaodiMeshRenderer_;

  /// <summary>
  /// Appears here only as the type argument passed to createTextrue.
  /// </summary>
  public sealed class FootballFieldScore {}

  /// <summary>
  /// The cached scores start at 0, matching the zeroed digits, so LateUpdate redraws only after a
  /// score changes.
  /// </summary>
  private int homeScore_;
  private int awayScore_;

  private IEnumerator Start() {
    AcaodiMeshRenderer_.materials[0].mainTexture = Acaodis_[0];
    if(CoreGameManager.currentMatchType == MatchType.YoungCup) { yield break; }
    if(CoreGameManager.current.matchState == MatchState.Init && GM.current.playerClub.isFirstEnterGame()) {
      var clubData0 = CCEntityFactory.create<ClubTeamLogo>(GM.current.playerClub.teamDataA.badgeId);
      var clubData1 = CCEntityFactory.create<ClubTeamLogo>(GM.current.playerClub.teamDataB.badgeId);
      var logoIds = new[] {clubData0.resId, clubData1.resId};
      badgeAvatar_.gameObject.SetActive(false);

      initScore(homeScoreTen_, 0);
      initScore(homeScoreUnit_, 0);
      initScore(homeScoreTen11_, 0);
      initScore(homeScoreUnit11_, 0);

      initScore(awayScoreTen_, 0);
      initScore(awayScoreUnit_, 0);
      initScore(awayScoreTen11_, 0);
      initScore(awayScoreUnit11_, 0);
    }

    // Polls once per frame until the match leaves Init, so team data is read only after that.
    while(CoreGameManager.current.matchState == MatchState.Init) {
      yield return new WaitForEndOfFrame();
    }
    var clubData2 = CCEntityFactory.create<ClubTeamLogo>(CoreGameManager.current.teamA.data.badgeId);
    var clubData3 = CCEntityFactory.create<ClubTeamLogo>(CoreGameManager.current.teamB.data.badgeId);
    var logoIds2 = new[] { clubData2.resId, clubData3.resId };
    var mrs = badgeAvatar_.materials;
    // Slot i takes logoIds2[i], so slot 0 shows team A's badge and slot 1 team B's.
    for(int i = 0; i < mrs.Length; i++) {
      var mr = new Material(mrs[i]);
      var logo = CMM.current.ui.createTexture2D<ClubTextrue>(logoIds2[i]);
      mr.SetTexture("_MainTex", logo);
      mrs[i] = mr;
    }
    // Changes to the array from materials take effect only once it is assigned back.
    badgeAvatar_.materials = mrs;

    #region

    initScore(homeScoreTen_, 0);
    initScore(homeScoreUnit_, 0);
    initScore(homeScoreTen11_, 0);
    initScore(homeScoreUnit11_, 0);

    initScore(awayScoreTen_, 0);
    initScore(awayScoreUnit_, 0);
    initScore(awayScoreTen11_, 0);
    initScore(awayScoreUnit11_, 0);

    #endregion
  }

  private void initScore(MeshRenderer mr, int value) {
    // Copies the current material so this renderer gets its own instance before its texture is
    // replaced.
    var newMat = new Material(mr.material);
    Texture textrue = GM.current.createTextrue<FootballFieldScore>(value.ToString());
    newMat.SetTexture("_MainTex", textrue);
    mr.material = newMat;
  }

  private void setScore(MeshRenderer mr, int value) {
    Material newMat = mr.material;
    Texture textrue = GM.current.createTextrue<FootballFieldScore>(value.ToString());
    newMat.SetTexture("_MainTex", textrue);
    mr.material = newMat;
  }

  private void setHomeScore(int value) {
    // A score of 12 gives ten 1 and unit 2; a score of 100 or more gives a tens value of 10 or
    // more.
    var ten = value / 10;
    var unit = value % 10;

    setScore(homeScoreTen_, ten);
    setScore(homeScoreUnit_, unit);

    setScore(homeScoreTen11_, ten);
    setScore(homeScoreUnit11_, unit);

    // Stores the shown value so LateUpdate does not redraw until the score changes again.
    homeScore_ = value;
  }

  private void setAwayScore(int value) {
    var ten = value / 10;
    var unit = value % 10;

    setScore(awayScoreTen_, ten);
    setScore(awayScoreUnit_, unit);

    setScore(awayScoreTen11_, ten);
    setScore(awayScoreUnit11_, unit);

    awayScore_ = value;
  }

  private void LateUpdate() {
    // Skips Init because Start redraws the badge and digits only after that state ends.
    if(CoreGameManager.current.matchState == MatchState.Init) { return; }
    if(CoreGameManager.currentMatchType == MatchType.YoungCup) { return; }
    if(homeScore_ != CoreGameManager.current.teamA.score) {
      setHomeScore(CoreGameManager.current.teamA.score);
    }

    if(awayScore_ != CoreGameManager.current.teamB.score) {
      setAwayScore(CoreGameManager.current.teamB.score);
    }
  }
}
