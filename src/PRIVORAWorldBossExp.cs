/*
 * Shows the experience multiplier during a guild world-boss match. When the match is of another
 * type, the object turns itself off, so Update never runs. Each frame Update compares the stored
 * scores with the live ones; on a change it passes the goal difference, team A minus team B, to
 * ShowExp. ShowExp maps the difference to a multiplier, shows it, and when it rises or falls plays
 * a sound and runs a short bounce-and-hide animation on the arrow image. oldmultip starts at 1.5
 * to match a 0–0 score, so the first comparison is against that level.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class PRIVORAWorldBossExp : MonoBehaviour {
    [SerializeField] protected Text MultipleText;
    [SerializeField] protected Image abilityChangeImage_;
    [SerializeField] protected Sprite upSprite_;
    [SerializeField] protected Sprite downSprite_;
    [SerializeField] protected Text boosBuff_;//boss能力加成
    private float oldmultip;
    private Vector3 startPos_;
    private int oldTeamAScore_;//记录得分
    private int oldTeamBScore_;
    void Start () {
        if (PRIVORACoreGameManager.currentMatchType== PRIVORAMatchType.GuildWorldBoss) {
            MultipleText.text = "1.5";
            oldmultip = 1.5f;
            startPos_ = abilityChangeImage_.transform.localPosition;
        }
        else
        {
            this.gameObject.SetActive(false);
        }
        // Cleared first, so the label stays empty when the club has no world-boss buff.
        boosBuff_.text = "";
        if (DFCGM.current.PRIVORAPlayerClub.worldBossAllBuff != null)
        {
            boosBuff_.text = string.Format("BOSS战力<color=red>(+{0}%)</color>", DFCGM.current.PRIVORAPlayerClub.worldBossAllBuff.allBuffNumber);
        }
    }

    /// <summary>
    /// boss战经验系数变化
    /// </summary>
    void ShowExp(int index) {
        float mult;
        if (index < 0)
        {
            mult = 1f;
        }
        else if (index == 0)
        {
            mult = 1.5f;
        }
        else if (index > 0 && index <= 5)
        {
            mult = 2f;
        }
        else if (index > 5 && index <= 10)
        {
            mult = 2.5f;
        }
        else if (index > 10 && index <= 15)
        {
            mult = 3f;
        }
        else
        {
            mult = 4f;
        }
        MultipleText.text = mult.ToString();
        // The arrow and sound appear only when the multiplier crosses a band; a goal that stays
        // inside the same band changes nothing visible.
        if (mult > oldmultip)//变化时有个提示
        {
            acrtion(upSprite_); 
            CMM.current.playSoundEffectBackup1("Audio/lineupAbilityUp");
        }
        else if (mult < oldmultip)
        {
            CMM.current.playSoundEffect("Audio/lineupAbilityDown");
            acrtion(downSprite_);
        }
        // Saved so the next call compares against the level now on show.
        oldmultip = mult;
    }
    private void acrtion(Sprite upSprite) {
        abilityChangeImage_.sprite = upSprite;
        abilityChangeImage_.gameObject.SetActive(true);
        // Running actions are stopped and the position and alpha are reset, so a quick second
        // change restarts the animation cleanly instead of stacking on the first.
        abilityChangeImage_.transform.stopAllAction();
        abilityChangeImage_.transform.localPosition = startPos_;
        abilityChangeImage_.transform.PRIVORASetAllAlpha(1);
        // The bounce runs from 5 units below the rest position up to 5 above, ten times, snapping
        // back each time.
        Vector3 startPos = startPos_ + Vector3.up * -1 * 5;
        abilityChangeImage_.transform.runAction(new CCSequence(new CCFiniteTimeAction[]
        {
            new CCRepeat(new CCSequence(new CCFiniteTimeAction[]
            {
            new CCMoveTo((Vector3)(startPos + Vector3.up * 10),0.2f),
             new CCMoveTo((Vector3)startPos, 0f)
            }),10)
        }));
        // A second action runs alongside the bounce: after a 2-second delay it fades the image and
        // then hides it.
        abilityChangeImage_.transform.runAction(new CCSequence(new CCFiniteTimeAction[]{
            new CCDelayTime(2),
            new CCFadeTo(0,0.1f),
            new CCCallFunc(()=>{
                abilityChangeImage_.gameObject.SetActive(false);
        })}));
        startPos_ = abilityChangeImage_.transform.localPosition;
    }
    //判断比分是否发生了改变
    void Update() {
        if (PRIVORACoreGameManager.current.teamA!=null)
        {//进入两个分队才比较分数
            // Both scores are checked separately. If both change in the same frame, ShowExp runs
            // twice with the same difference, and the second call finds no change from oldmultip,
            // so it does nothing.
            if (oldTeamAScore_ != PRIVORACoreGameManager.current.teamA.score)//比分有变化，就记录变化情况
            {
                ShowExp(PRIVORACoreGameManager.current.teamA.score - PRIVORACoreGameManager.current.teamB.score);
                oldTeamAScore_ = PRIVORACoreGameManager.current.teamA.score;//记录时时更新
            }
            if (oldTeamBScore_ != PRIVORACoreGameManager.current.teamB.score)
            {
                ShowExp(PRIVORACoreGameManager.current.teamA.score - PRIVORACoreGameManager.current.teamB.score);
                oldTeamBScore_ = PRIVORACoreGameManager.current.teamB.score;
            }
        }
      
    }
}
