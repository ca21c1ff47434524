/*
 * Shows the guild world boss reward multiplier during a match and animates an arrow when it
 * changes. Update watches both scores and passes the goal difference, team A minus team B, to
 * ShowExp on any change. ShowExp maps the difference to a multiplier and updates the text. If the
 * multiplier rose or fell, it plays a sound and runs acrtion's bobbing, fading arrow. Outside
 * GuildWorldBoss matches the object deactivates itself in Start.
 */
using UnityEngine;
using UnityEngine.UI;
public class WorldBossExp : MonoBehaviour {

    [SerializeField]
    protected Text MultipleText;

    [SerializeField]
    protected Image abilityChangeImage_;
    [SerializeField]
    protected Sprite upSprite_;
    [SerializeField]
    protected Sprite downSprite_;

    [SerializeField]
    protected Text boosBuff_;//显示Buff

    float oldmultip = 0;
    private Vector3 startPos_;

    // Use this for initialization
    void Start () 
	{
        if (CoreGameManager.currentMatchType == MatchType.GuildWorldBoss)
        {
            MultipleText.text = "1.5";
            oldmultip = 1.5f;
            startPos_ = abilityChangeImage_.transform.localPosition;
        }
        else  
           gameObject.SetActive(false);

        // Start keeps running after the SetActive(false) above, so the buff text is filled in for
        // every match type.
        boosBuff_.text = "";
        if (GM.current.playerClub.worldBossAllBuff != null)
        {
            boosBuff_.text = string.Format("BOSS战力<color=red>(+{0}%)</color>", GM.current.playerClub.worldBossAllBuff.allBuffNumber);
        }

    }

    void ShowExp(int index)
    {
        // Difference bands: below 0 gives 1, 0 gives 1.5, 1 to 5 gives 2, 6 to 10 gives 2.5, 11 to
        // 15 gives 3, and above 15 gives 4. A 3-1 score gives 2.
        float multiple;
        if (index < 0)
        {
            multiple = 1;
        }
        else if (index == 0)
        {
            multiple = 1.5f;
        }
        else if (index > 0 && index <= 5)
        {
            multiple = 2;
        }
        else if (index > 5 && index <= 10)
        {
            multiple = 2.5f;
        }
        else if (index > 10 && index <= 15)
        {
            multiple = 3;
        }
        else
        {
            multiple = 4;
        }

        MultipleText.text = multiple.ToString();

        // Equal multipliers only update the text, so a goal that leaves the difference in the same
        // band shows no arrow.
        if (multiple > oldmultip)
        {
            acrtion(upSprite_);
            //播放增加属性音效
            CMM.current.playSoundEffectBackup1("Audio/lineupAbilityUp");

        }
        else if (multiple < oldmultip)
        {
            CMM.current.playSoundEffect("Audio/lineupAbilityDown");
            acrtion(downSprite_);
        }

        oldmultip = multiple;

    }

    void acrtion(Sprite upSprite)
    {
        abilityChangeImage_.sprite = upSprite;
        abilityChangeImage_.gameObject.SetActive(true);
        abilityChangeImage_.transform.stopAllAction();
        abilityChangeImage_.transform.localPosition = startPos_;
        abilityChangeImage_.transform.CCSetAllAlpha(1);
        // The arrow rises to 5 units above the start over 0.2 s, then snaps to 5 below it; the 10
        // repeats last about 2 s.
        Vector3 backPos = startPos_ - Vector3.up * 5;
        abilityChangeImage_.transform.runAction(new CCSequence(

            new CCRepeat(new CCSequence(
                new CCMoveTo(backPos + Vector3.up * 10, 0.2f),
                new CCMoveTo(backPos, 0f)
          ), 10)));
        // Runs alongside the bobbing: after 2 s it fades out in 0.1 s and then hides the arrow.
        abilityChangeImage_.transform.runAction(new CCSequence(
               new CCDelayTime(2),
               new CCFadeTo(0, 0.1f),
               new CCCallFunc(() =>
               {
                   abilityChangeImage_.gameObject.SetActive(false);

               })
         ));
        // The arrow was put back at the start point above, so the start point stays where it was.
        startPos_ = abilityChangeImage_.transform.localPosition;
    }

	// Update is called once per frame
	void Update () {
		

        if (CoreGameManager.current.teamA != null)
        {
            // Both checks pass the same difference, so if both scores change in one frame ShowExp
            // runs twice and the second call sees no change.
            if (oldTeamAScore_ != CoreGameManager.current.teamA.score)
            {
                ShowExp(CoreGameManager.current.teamA.score - CoreGameManager.current.teamB.score);
                oldTeamAScore_ = CoreGameManager.current.teamA.score;
            }
            if (oldTeamBScore_ != CoreGameManager.current.teamB.score)
            {
                ShowExp(CoreGameManager.current.teamA.score - CoreGameManager.current.teamB.score);
                oldTeamBScore_ = CoreGameManager.current.teamB.score;
            }
        }
	}
	
	/// <summary>
	/// Both start at 0, so while both scores stay 0 Update never calls ShowExp.
	/// </summary>
	int oldTeamAScore_,oldTeamBScore_;
}
