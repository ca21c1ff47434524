/*
 * Renders one cup round's reward row with a rank label and a background chosen from the round's
 * position relative to the club's start round, a score line, and one CupMatchRewardItemCell per
 * reward in the group. loadData sets the label and the score right away, then starts a coroutine
 * that adds the cells into contentTrans_ one per frame. The board passes rounds counting down from
 * 6, so the row's position grows toward the final rounds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CupMatchRewardItem : CCMaskBehaviour
{
	[SerializeField] protected Text numberTxt;
	[SerializeField] protected RectTransform contentTrans_;
    /// <summary>
    /// setload indexes this sprite table directly: entries 0 to 3 are backgrounds, with 3 as the
    /// default, and entries 4 and 5 go on the chapiom_ image.
    /// </summary>
    [SerializeField] private Sprite[] img_;
    [SerializeField] private Image chapiom_;
    [SerializeField] private Image bgimg_;
	[SerializeField] protected Text soreTxt;

    public void loadData(int intdex, ItemGroup itemGroup, int worldId=-99,bool isGuild = false)
	{
        setload(intdex);
		setWorldRank(worldId,isGuild);
		StartCoroutine( reload(itemGroup) );
	}

	protected IEnumerator reload(ItemGroup itemGroup)
	{
		if(itemGroup.contexts != "")
		{
			for(var i = 0;i<itemGroup.groupItems.Length;i++)
			{
				// The cell type is looked up by name at runtime and cast to DisplayItem, so
				// CupMatchRewardItemCell must stay a DisplayItem subclass. One cell is added per
				// groupItems entry, with a frame between each.
				var item = CMM.current.ui.show(System.Type.GetType("CupMatchRewardItemCell"),contentTrans_) as DisplayItem;
				item.loadData(itemGroup.groupItems[i]);
				yield return new WaitForEndOfFrame();
			}
		}
	}

	private void setWorldRank(int worldId,bool isGuild)
	{
		if(isGuild)
		{
			// In guild mode worldId is shown directly as the guild score value, and the board
			// passes 0 here.
			soreTxt.text = string.Format("公会积分\n+{0}",worldId);
		}
		else
		{
			// Otherwise worldId is treated as a WorldRank entity id, and that entity's score is
			// shown.
			var worldRank = CCEntityFactory.create<WorldRank>(worldId);
			soreTxt.text = string.Format("世界排行\n积分+{0}",worldRank.score);
		}
	}

    private void setload(int i)
    {
        // total is the number of rounds after the start round, and intdex is this row's 1-based
        // position counted from the start round. For example, startRound 2 gives total 4: round 2
        // gives intdex 1 ("16强"), and round 6 gives intdex 5, the last row, with img_[0] and
        // chapiom img_[4].
        var total = 6 - GM.current.playerClub.cupMatchSetting.startRound;
        var intdex = i - GM.current.playerClub.cupMatchSetting.startRound + 1;
        // Rows that have no special case in the tables below keep img_[3].
        bgimg_.sprite = img_[3];
        // Each outer case is the same table, shifted. Position total+1 gets img_[0] with chapiom
        // img_[4], and position total gets img_[1] with img_[5]; both clear the label. Position
        // total-1 gets the "4强" label with img_[2], and earlier positions get plain rank labels. A
        // total outside 1 to 5 matches no case and leaves only the default background.
        switch (total)
        {
            //五轮比赛的排名标题显示
            case 5:
                switch (intdex)
                {
                    case 1:
                        numberTxt.text = "32强";
                        break;
                    case 2:
                        numberTxt.text = "16强";
                        break;
                    case 3:
                        numberTxt.text = "8强";
                        break;
                    case 4:
                        numberTxt.text = "4强";
                        bgimg_.sprite = img_[2];
                        break;
                    case 5:
                        numberTxt.text = "";
                        bgimg_.sprite = img_[1];
                        chapiom_.gameObject.SetActive(true);
                        chapiom_.sprite = img_[5];
                        break;
                    case 6:
                        numberTxt.text = "";
                        bgimg_.sprite = img_[0];
                        chapiom_.gameObject.SetActive(true);
                        chapiom_.sprite = img_[4];
                        break;
                }
                break;

            //四轮比赛的排名标题显示
            case 4:
                switch (intdex)
                {
                    case 1:
                        numberTxt.text = "16强";
                        break;
                    case 2:
                        numberTxt.text = "8强";
                        break;
                    case 3:
                        numberTxt.text = "4强";
                        bgimg_.sprite = img_[2];
                        break;
                    case 4:
                        numberTxt.text = "";
                        bgimg_.sprite = img_[1];
                        chapiom_.gameObject.SetActive(true);
                        chapiom_.sprite = img_[5];
                        break;
                    case 5:
                        numberTxt.text = "";
                        bgimg_.sprite = img_[0];
                        chapiom_.gameObject.SetActive(true);
                        chapiom_.sprite = img_[4];
                        break;
                }       
                break;

            //三轮比赛的排名标题显示
            case 3:
                switch (intdex)
                {
                    case 1:
                        numberTxt.text = "8强";
                        break;
                    case 2:
                        numberTxt.text = "4强";
                        bgimg_.sprite = img_[2];
                        break;
                    case 3:
                        numberTxt.text = "";
                        bgimg_.sprite = img_[1];
                        chapiom_.gameObject.SetActive(true);
                        chapiom_.sprite = img_[5];
                        break;
                    case 4:
                        numberTxt.text = "";
                        bgimg_.sprite = img_[0];
                        chapiom_.gameObject.SetActive(true);
                        chapiom_.sprite = img_[4];
                        break;
                }
                break;

            //两轮比赛的排名标题显示
            case 2:
                switch (intdex)
                {
                    case 1:
                        numberTxt.text = "4强";
                        bgimg_.sprite = img_[2];
                        break;
                    case 2:
                        numberTxt.text = "";
                        bgimg_.sprite = img_[1];
                        chapiom_.gameObject.SetActive(true);
                        chapiom_.sprite = img_[5];
                        break;
                    case 3:
                        numberTxt.text = "";
                        bgimg_.sprite = img_[0];
                        chapiom_.gameObject.SetActive(true);
                        chapiom_.sprite = img_[4];
                        break;
                }
                break;

            //一轮比赛的排名标题显示
            case 1:
                switch (intdex)
                {
                    case 1:
                        numberTxt.text = "";
                        bgimg_.sprite = img_[1];
                        chapiom_.gameObject.SetActive(true);
                        chapiom_.sprite = img_[5];
                        break;
                    case 2:
                        numberTxt.text = "";
                        bgimg_.sprite = img_[0];
                        chapiom_.gameObject.SetActive(true);
                        chapiom_.sprite = img_[4];
                        break;
                }
                break;
        }
    }
}
